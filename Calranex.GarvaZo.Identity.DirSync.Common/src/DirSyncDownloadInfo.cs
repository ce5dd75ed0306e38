/*
 * Holds the mutable state of one file download: the output stream and writer, position and sizes,
 * compression, digest settings, object count, task handle and the First and More flags. Apart from
 * properties that read and write these fields, its only behaviour is releasing the file stream
 * through Close or Dispose.
 */
using System;
using System.IO;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
	public sealed class DirSyncDownloadInfo : IDisposable
	{
		#region Class Properties

        public BinaryWriter BWriter
        {
            get { return binWriter; }
            set { binWriter = value; }
        }

        public int? CompressedFileSize
        {
            get { return compressedFileSize; }
            set { compressedFileSize = value; }
        }

        public CompressionType CompressionAlgorithm
        {
            get { return compressionAlgorithm; }
            set { compressionAlgorithm = value; }
        }

        public byte[] Digest
        {
            get { return digest; }
            set { digest = value; }
        }

        public byte[] DigestKey
        {
            get { return digestKey; }
            set { digestKey = value; }
        }

        public string DigestAlgorithm
        {
            get { return digestAlgorithm; }
            set { digestAlgorithm = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// FilePos is a plain stored value; nothing in this class advances it when FStream is
        /// written.
        /// </summary>
        public long FilePos
        {
            get { return filePos; }
            set { filePos = value; }
        }

        public long? FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

		public bool First
		{
			get { return first; }
			set { first = value; }
		}

        public FileStream FStream
        {
            get { return fileStream; }
            set { fileStream = value; }
        }

		public bool More
		{
			get { return more; }
			set { more = value; }
		}

        public long? NumberObjects
        {
            get { return numberObjects; }
            set { numberObjects = value; }
        }

        public string TaskHandle
        {
            get { return taskHandle; }
            set { taskHandle = value; }
        }

        #endregion

		
		#region Methods

		/// <summary>
		/// Disposes and clears only the FileStream, so repeated calls do nothing; the BinaryWriter
		/// held in BWriter is not disposed here.
		/// </summary>
		public void Close()
		{
            if (fileStream != null)
            {
                fileStream.Dispose();
                fileStream = null;
            }
		}

		#endregion


		#region StateVariables

        /// <summary>
        /// The nullable sizes and count stay null until a caller sets them, which tells an unknown
        /// value apart from zero.
        /// </summary>
        int? compressedFileSize;
		CompressionType compressionAlgorithm;
        // object counts
        long? numberObjects;
        long filePos;
        long? fileSize;
        FileStream fileStream;
        BinaryWriter binWriter;
        byte[] digest;
        byte[] digestKey;
        string digestAlgorithm;
        string fileName;
        string taskHandle;
		bool first;
        bool more;

        #endregion

        /// <summary>
        /// Disposal is the same as Close, so a using block releases the file stream but leaves the
        /// other fields as they were.
        /// </summary>
        public void Dispose()
        {
            Close();
        }
	}
}
