using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.DirSync.Service
{
    /// <summary>
    /// Holds one package of sync data along with the values needed to check it (digest, key,
    /// algorithm), its source size and its compression type.
    /// </summary>
    class DirSyncPayload
    {
        internal uint PackageNo { get; set; }
        internal byte[] Datas { get; set; }
        internal byte[] Digest { get; set; }
        internal byte[] DigestKey { get; set; }
        internal string DigestAlgorithm { get; set; }
        internal long SourceSize { get; set; }
        internal CompressionType CompressionAlgorithm { get; set; }
    }
}
