/*
 * Turns one finished sync file into a series of upload payloads by gzip-compressing the whole file
 * first and then cutting the compressed bytes into ChunkSize slices. The constructor measures the
 * original and computes one digest over its uncompressed bytes. It then compresses the file beside
 * itself with a .gz suffix and deletes the original, so afterwards only the compressed copy
 * exists. NextPayloadInfo opens that copy on first use and advances ReadedCount, which
 * HasNextPayloadInfo compares with the compressed length. Dispose closes the stream and removes
 * the copy unless temp files are kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    [Serializable]
    [Obsolete("Just for backward compatibility")]
    public sealed class DirSyncUploadInfo4ZipAll : DirSyncUploadInfo
    {
        public const int VERSION_V1 = 1;
        private DirSyncPayloadInfo _currentPayloadInfo;
        private string _file;
        private Stream _source;

        public DirSyncUploadInfo4ZipAll(string file, string digestAlgorithm, byte[] digestKey)
            : base(digestAlgorithm, digestKey)
        {
            // The digest and SourceSize describe the uncompressed file and must be taken here,
            // before compression, because CompressFile deletes that file.
            using (var fileStream = File.OpenRead(file))
            {
                this.SourceSize = fileStream.Length;
                this.Digest = DirSyncDigest.Compute(fileStream, digestAlgorithm, digestKey);
            }
            this.CompressFile(file);
            this.CompressionAlgorithm = ConnectorWebServiceV1.CompressionType.gzip;
            this.CompressedFileSize = new FileInfo(_file).Length;
        }

        private void CompressFile(string file)
        {
            string compressFile = file + ".gz";
            CompressToFile(file, compressFile);
            _file = compressFile;
            // The original is deleted only after CompressToFile returns, so it survives if
            // compression throws.
            File.Delete(file);
        }
        
        public byte[] Digest { get; private set; }

        public long CompressedFileSize { get; private set; }

        public CompressionType CompressionAlgorithm { get; private set; }
        
        public override int Version
        {
            get { return VERSION_V1; }
        }

        public override bool HasNextPayloadInfo()
        {
            // ReadedCount grows only by the bytes actually read, so this stays true until every
            // compressed byte has been handed out.
            return this.ReadedCount < this.CompressedFileSize;
        }

        public override DirSyncPayloadInfo NextPayloadInfo()
        {
            if (!HasNextPayloadInfo())
            {
                throw new InvalidOperationException("No next payload exists!");
            }
            if (_source == null)
            {
                _source = File.OpenRead(_file);
            }
            // Each slice is ChunkSize bytes except the last; e.g. 2500 compressed bytes with
            // ChunkSize 1000 give slices of 1000, 1000 and 500.
            long totalRemainCount = this.CompressedFileSize - this.ReadedCount;
            int remainCount = totalRemainCount < this.ChunkSize ? (int)totalRemainCount : this.ChunkSize;
            byte[] buffer = new byte[remainCount];
            int readCount = _source.Read(buffer, 0, remainCount);
            // A short read trims the buffer so Datas holds only real bytes; the unread rest still
            // counts as remaining and is returned by the next call.
            if (readCount < remainCount)
            {
                buffer = buffer.Take(readCount).ToArray();
            }

            // Every slice carries the whole-file digest, both sizes and the compression type, not
            // values for the slice alone.
            DirSyncPayloadInfo payloadInfo = new DirSyncPayloadInfo();
            payloadInfo.CompressedSize = this.CompressedFileSize;
            payloadInfo.CompressionAlgorithm = this.CompressionAlgorithm;
            payloadInfo.Digest = this.Digest;              
            payloadInfo.DigestKey = this.DigestKey;
            payloadInfo.DigestAlgorithm = this.DigestAlgorithm;
            payloadInfo.PackageNo = ++PackageNo;
            payloadInfo.SourceSize = this.SourceSize;
            payloadInfo.Datas = buffer;

            _currentPayloadInfo = payloadInfo;

            this.ReadedCount += readCount;

            return payloadInfo;
        }

        public override DirSyncPayloadInfo CurrentPayloadInfo
        {
            get { return _currentPayloadInfo; }
        }
                
        public override void Dispose()
        {
            base.Dispose();
            if (_source != null)
            {
                _source.Close();
                _source.Dispose();
                _source = null;
            }
            // The original was already deleted in the constructor, so only the .gz copy is left to
            // remove here.
            if (!DSConfig.SaveTempFiles)
            {
                if (File.Exists(_file))
                {
                    File.Delete(_file);
                }
            }
            Logger.Instance.Info(MessageId.InfoDefault, "Uploaded package info: package count={0}, compressed size={1}, uncompressed size={2}", this.PackageNo, this.CompressedFileSize, this.SourceSize);
        }

        internal string SourceFile
        {
            get
            {
                return _file;
            }
        }

        public override string ToString()
        {
            StringBuilder strBuilder = new StringBuilder();
            strBuilder.Append(this.GetType().Name).Append("[")
                .Append("sourceFile='").Append(SourceFile).Append("'")
                .Append("]");

            return strBuilder.ToString();
        }

        internal static void CompressToFile(string src, string dest)
        {
            // Any leftover output from an earlier run is removed before File.Create writes the new
            // file.
            if (File.Exists(dest))
            {
                File.Delete(dest);
            }
            using (var srcStream = File.OpenRead(src))
            using (var destStream = File.Create(dest))
            {
                DirSyncUploadInfo.Compress(srcStream, destStream);
            }
        }
    }
}
