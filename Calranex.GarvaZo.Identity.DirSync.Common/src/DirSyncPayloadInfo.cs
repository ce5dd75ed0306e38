/*
 * Holds one numbered payload package as a serializable set of internal properties with no logic:
 * its bytes or raw text, a digest with the key and algorithm name used for it, its sizes before
 * and after compression, and flags for whether its type or its main package is complete.
 */
using System;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    [Serializable]
    public class DirSyncPayloadInfo
    {
        internal uint PackageNo { get; set; }
        internal byte[] Datas { get; set; }
        internal byte[] Digest { get; set; }
        internal byte[] DigestKey { get; set; }
        internal string DigestAlgorithm { get; set; }
        internal long SourceSize { get; set; }
        internal CompressionType CompressionAlgorithm { get; set; }
        internal long CompressedSize { get; set; }
        internal PayloadType PayloadType { get; set; }
        internal int ReferredMainPackageNo { get; set; }
        internal bool Done4Type { get; set; }
        internal bool Done4OneMainTypePackage { get; set; }
        internal int EntryCount { get; set; }
        internal string RawContent { get; set; }
    }
}
