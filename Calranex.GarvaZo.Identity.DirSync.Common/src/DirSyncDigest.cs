/*
 * Computes digests of streams and byte arrays with a hash algorithm chosen by its crypto
 * configuration name, or SHA256 for the stream overload without a name. Each Compute call goes
 * through CreateSupported: it checks the name with IsSupported, throws NotSupportedException if
 * that fails, and then gets a new instance from Create. Create sets the key only on keyed
 * algorithms, and the instance is disposed after one hash.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Calranex.GarvaZo.Identity.DirSync.Common
{
    /// <summary>
    /// Digests of sync payloads and cache files. Algorithms are named as the framework's crypto
    /// configuration names them, for example "SHA256", or "HMACSHA256" for a keyed digest.
    /// </summary>
    public static class DirSyncDigest
    {
        public const string DefaultDigestAlgorithm = "SHA256";

        public static bool IsSupported(string digestAlgorithm)
        {
            // CryptoConfig.CreateFromName throws on a null name, so null and empty names are
            // answered here as unsupported.
            if (string.IsNullOrEmpty(digestAlgorithm))
            {
                return false;
            }
            using (HashAlgorithm algorithm = Create(digestAlgorithm, null))
            {
                // CreateFromName gives null for an unknown name, and the cast gives null for an
                // algorithm that is not a hash, such as a cipher; both count as unsupported.
                return algorithm != null;
            }
        }

        public static byte[] Compute(Stream stream)
        {
            return Compute(stream, DefaultDigestAlgorithm, null);
        }

        public static byte[] Compute(Stream stream, string digestAlgorithm, byte[] digestKey)
        {
            using (HashAlgorithm algorithm = CreateSupported(digestAlgorithm, digestKey))
            {
                // ComputeHash reads from the stream's current position to its end.
                return algorithm.ComputeHash(stream);
            }
        }

        public static byte[] Compute(byte[] data, string digestAlgorithm, byte[] digestKey)
        {
            using (HashAlgorithm algorithm = CreateSupported(digestAlgorithm, digestKey))
            {
                return algorithm.ComputeHash(data);
            }
        }

        private static HashAlgorithm CreateSupported(string digestAlgorithm, byte[] digestKey)
        {
            if (!IsSupported(digestAlgorithm))
            {
                throw new NotSupportedException("Unsupported digest algorithm: " + digestAlgorithm);
            }
            return Create(digestAlgorithm, digestKey);
        }

        /// <summary>
        /// A keyed algorithm takes the digest key; a plain hash ignores it.
        /// </summary>
        private static HashAlgorithm Create(string digestAlgorithm, byte[] digestKey)
        {
            HashAlgorithm algorithm = CryptoConfig.CreateFromName(digestAlgorithm) as HashAlgorithm;
            KeyedHashAlgorithm keyed = algorithm as KeyedHashAlgorithm;
            if (keyed != null && digestKey != null)
            {
                keyed.Key = digestKey;
            }
            return algorithm;
        }
    }
}
