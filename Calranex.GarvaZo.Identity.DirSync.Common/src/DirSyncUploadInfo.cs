using System;
using System.IO;
using System.IO.Compression;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    /// <summary>
    /// One upload of sync results to the service, handed out as payload packages of at most
    /// ChunkSize bytes. Subclasses decide how the source is split and compressed.
    /// </summary>
    [Serializable]
    public abstract class DirSyncUploadInfo : IDisposable
    {
        protected DirSyncUploadInfo(string digestAlgorithm, byte[] digestKey)
        {
            this.DigestAlgorithm = digestAlgorithm;
            this.DigestKey = digestKey;
        }

        public string TaskHandle { get; set; }

        public long? NumberObjects { get; set; }

        public int ChunkSize { get; set; }

        public byte[] OnPremDomainGuid { get; set; }

        public string OnPremDC { get; set; }

        public byte[] EndCookie { get; set; }

        public string DigestAlgorithm { get; private set; }

        public byte[] DigestKey { get; private set; }

        public long SourceSize { get; protected set; }

        public long ReadedCount { get; protected set; }

        public uint PackageNo { get; protected set; }

        public abstract int Version { get; }

        public abstract bool HasNextPayloadInfo();

        public abstract DirSyncPayloadInfo NextPayloadInfo();

        public abstract DirSyncPayloadInfo CurrentPayloadInfo { get; }

        public virtual bool IsFailed()
        {
            return false;
        }

        public virtual void Dispose()
        {
        }

        /// <summary>
        /// The package sent when there is nothing to upload: no data, the digest of no bytes, and
        /// marked as the last main package.
        /// </summary>
        public static DirSyncPayloadInfo CreateEmptyPayloadInfo(DirSyncUploadInfo uploadInfo)
        {
            var payloadInfo = new DirSyncPayloadInfo();
            payloadInfo.Datas = new byte[0];
            payloadInfo.DigestKey = uploadInfo.DigestKey;
            payloadInfo.DigestAlgorithm = uploadInfo.DigestAlgorithm;
            payloadInfo.Digest = DirSyncDigest.Compute(payloadInfo.Datas, uploadInfo.DigestAlgorithm, uploadInfo.DigestKey);
            payloadInfo.CompressionAlgorithm = CompressionType.none;
            payloadInfo.PayloadType = PayloadType.main;
            payloadInfo.Done4Type = true;
            payloadInfo.PackageNo = ++uploadInfo.PackageNo;
            return payloadInfo;
        }

        public static void Compress(Stream source, Stream destination)
        {
            Compress(source, destination, false);
        }

        /// <summary>
        /// Gzips the rest of source into destination. With leaveOpen the destination stays open,
        /// so its length can be read afterwards.
        /// </summary>
        public static void Compress(Stream source, Stream destination, bool leaveOpen)
        {
            using (var gzip = new GZipStream(destination, CompressionMode.Compress, leaveOpen))
            {
                source.CopyTo(gzip);
            }
        }
    }
}
