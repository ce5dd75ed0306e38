/*
 * Builds LDIF files of generated user entries in a temporary folder, runs them through the two
 * upload packers and checks what comes out. Version 1 is checked on its concatenated chunks, which
 * must gunzip to the exact source. Version 3 is checked package by package through ReadBack, which
 * also checks each package's own digest and size. Dn, Entry, SourceEntries and Ldif produce the
 * source text and the sorted list of entries expected on the other side. Hmac and Gunzip compute
 * the expected digests and unpacked bytes with the same Key the packers are given, so the two must
 * stay in step.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;
using Xunit;

namespace Management.Tests
{
    /// <summary>
    /// Uploads as the service builds them (DirSyncFile.GenUpload): version 1 packs the whole LDIF
    /// file, version 3 packs entries, then replays them through the plug-ins. Every package must
    /// read back, after gunzip, to its part of the source and carry the digest of that part.
    /// </summary>
    public class UploadTests : IDisposable
    {
        /// <summary>
        /// Shared by the packers under test and by Hmac; expected digests only match while both use
        /// this same array.
        /// </summary>
        private static readonly byte[] Key = { 96, 50, 120, 84, 86, 16, 59, 62 };
        private const string Algorithm = "HMACSHA256";
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own folder; Dispose removes
        /// it with everything left inside.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "mgmt-upload-" + Guid.NewGuid().ToString("N"));

        public UploadTests()
        {
            // Must run before anything resolves service paths such as the testrun.meta file used
            // below.
            ServiceConfig.Ensure();
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A dry run's upload is built by the service and handed to the manager in testrun.meta
        /// (BinaryFormatter, DirSyncTestRun); the manager's TestRunWS reads it back and sends it.
        /// </summary>
        [Fact]
        public void WholeFileIsSplitIntoChunksThatReadBackToTheSource()
        {
            string file = Path.Combine(folder, "main.ldif");
            // 60 entries of roughly 137 bytes each, far more than one 500-byte chunk holds, so
            // several chunks are needed.
            byte[] source = Encoding.UTF8.GetBytes(Ldif(60));
            File.WriteAllBytes(file, source);

            var built = new DirSyncUploadInfo4ZipAll(file, Algorithm, Key) { ChunkSize = 500 };
            // Building the upload consumes the source file, which is why the folder can be checked
            // empty at the end.
            Assert.False(File.Exists(file));
            using (var fs = File.Open(TestRun.TestRunLdifMetaFile, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                new BinaryFormatter().Serialize(fs, built);
            }

            var compressed = new MemoryStream();
            uint packageNo = 0;
            // DeSerialize is private and static on TestRunWS, so it is reached by reflection with
            // no arguments; it reads the meta file written just above.
            using (var upload = (DirSyncUploadInfo)typeof(TestRunWS).GetMethod("DeSerialize", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null))
            {
                File.Delete(TestRun.TestRunLdifMetaFile);
                while (upload.HasNextPayloadInfo())
                {
                    DirSyncPayloadInfo payload = upload.NextPayloadInfo();
                    // Package numbers start at 1 and rise by one per chunk; the pre-increment
                    // makes the first expected value 1.
                    Assert.Equal(++packageNo, payload.PackageNo);
                    Assert.True(payload.Datas.Length <= 500);
                    Assert.Equal(CompressionType.gzip, payload.CompressionAlgorithm);
                    // In version 1 every chunk carries the size and digest of the whole source,
                    // not of its own slice.
                    Assert.Equal(source.Length, payload.SourceSize);
                    Assert.Equal(Hmac(source), payload.Digest);
                    compressed.Write(payload.Datas, 0, payload.Datas.Length);
                }
            }
            Assert.True(packageNo > 2);
            // The chunks, written in order, must form one gzip stream that unpacks to the source
            // bytes exactly.
            Assert.Equal(source, Gunzip(compressed.ToArray()));
            Assert.Empty(Directory.GetFiles(folder));
        }

        [Fact]
        public void EntriesArePackedSoEachPackageReadsBackAndAllEntriesArrive()
        {
            string file = Path.Combine(folder, "main.ldif");
            // With ChunkSize 400 the 40 entries must spread over more than two packages.
            File.WriteAllText(file, Ldif(40));

            var packages = new List<DirSyncPayloadInfo>();
            using (var upload = new DirSyncUploadInfo4ZipSingleWithSeparatedTypes(file, null, Algorithm, Key) { ChunkSize = 400 })
            {
                while (upload.HasNextPayloadInfo())
                {
                    packages.Add(upload.NextPayloadInfo());
                }
                // Checked inside the using, before the upload is disposed.
                Assert.False(upload.IsFailed());
            }

            Assert.True(packages.Count > 2);
            Assert.All(packages, p => Assert.Equal(PayloadType.main, p.PayloadType));
            Assert.True(packages.Last().Done4Type);
            // Packages may group entries in any way, so all entries are flattened and sorted
            // before comparing; a lost or repeated entry fails.
            Assert.Equal(SourceEntries(40), packages.SelectMany(ReadBack).OrderBy(e => e));
        }

        [Fact]
        public void PluginPackagesCarryWhatEachPluginFetchedForEveryEntry()
        {
            string file = Path.Combine(folder, "main.ldif");
            File.WriteAllText(file, Ldif(12));

            var packages = new List<DirSyncPayloadInfo>();
            using (var upload = new DirSyncUploadInfo4ZipSingleWithSeparatedTypes(file, null, Algorithm, Key) { ChunkSize = 400 })
            {
                // Set before the first HasNextPayloadInfo call, so plug-in packages are produced
                // along with the main ones.
                upload.Plugins = new IDirSyncPlugin[] { new PhotoPlugin() };
                while (upload.HasNextPayloadInfo())
                {
                    packages.Add(upload.NextPayloadInfo());
                }
            }

            List<DirSyncPayloadInfo> main = packages.Where(p => p.PayloadType == PayloadType.main).ToList();
            List<DirSyncPayloadInfo> plugin = packages.Where(p => p.PayloadType == PayloadType.plugin).ToList();
            Assert.Equal(SourceEntries(12), main.SelectMany(ReadBack).OrderBy(e => e));
            Assert.NotEmpty(plugin);
            // ReferredMainPackageNo is cast to uint to compare with the main packages' PackageNo
            // values.
            Assert.All(plugin, p => Assert.Contains((uint)p.ReferredMainPackageNo, main.Select(m => m.PackageNo)));
            Assert.True(plugin.Last().Done4Type);
            // For entry 0 this is "dn: CN=u0,OU=People,DC=example,DC=com\nchangetype: add\nphoto:
            // photo-of-u0\n", the single attribute PhotoPlugin returns.
            var expected = Enumerable.Range(0, 12)
                .Select(i => "dn: " + Dn(i) + "\nchangetype: add\nphoto: photo-of-u" + i + "\n").OrderBy(e => e);
            Assert.Equal(expected, plugin.SelectMany(ReadBack).OrderBy(e => e));
        }

        /// <summary>
        /// The entries of one package: its gunzipped data must equal its raw content, begin with
        /// the version line and carry the package's digest.
        /// </summary>
        private static IEnumerable<string> ReadBack(DirSyncPayloadInfo payload)
        {
            // In version 3 the digest and SourceSize describe the package's own text, unlike
            // version 1.
            byte[] raw = Encoding.UTF8.GetBytes(payload.RawContent);
            Assert.Equal(Hmac(raw), payload.Digest);
            Assert.Equal(raw.Length, payload.SourceSize);
            // An empty package is sent uncompressed and adds no entries.
            if (raw.Length == 0)
            {
                Assert.Equal(CompressionType.none, payload.CompressionAlgorithm);
                return Enumerable.Empty<string>();
            }
            Assert.Equal(CompressionType.gzip, payload.CompressionAlgorithm);
            Assert.Equal(raw, Gunzip(payload.Datas));
            // Line endings are made "\n" so the version check and the split below work whatever
            // newline the packer wrote.
            string text = payload.RawContent.Replace(Environment.NewLine, "\n");
            Assert.StartsWith("version: 1\n", text);
            // Entries are separated by blank lines; trimming and adding one "\n" gives back the
            // exact Entry(i) text, which ends in a single newline.
            return text.Substring("version: 1\n".Length)
                .Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(e => e.Trim('\n') + "\n");
        }

        private static string Dn(int i)
        {
            return "CN=u" + i + ",OU=People,DC=example,DC=com";
        }

        private static string Entry(int i)
        {
            // The description is base64 of an HMAC of i, a 44-character value that differs for
            // each entry and makes the entry larger.
            return "dn: " + Dn(i) + "\nchangetype: add\nobjectClass: user\ncn: u" + i +
                "\ndescription: " + Convert.ToBase64String(Hmac(BitConverter.GetBytes(i))) + "\n";
        }

        private static IEnumerable<string> SourceEntries(int count)
        {
            return Enumerable.Range(0, count).Select(Entry).OrderBy(e => e);
        }

        private static string Ldif(int count)
        {
            // Each entry already ends in "\n", so joining with "\n" leaves one blank line between
            // entries, as LDIF needs.
            return "version: 1\n\n" + string.Join("\n", Enumerable.Range(0, count).Select(Entry));
        }

        private static byte[] Hmac(byte[] data)
        {
            using (var hmac = new HMACSHA256(Key))
            {
                return hmac.ComputeHash(data);
            }
        }

        private static byte[] Gunzip(byte[] data)
        {
            using (var gzip = new GZipStream(new MemoryStream(data), CompressionMode.Decompress))
            using (var result = new MemoryStream())
            {
                gzip.CopyTo(result);
                return result.ToArray();
            }
        }

        /// <summary>
        /// A plug-in that gives every entry one "photo" attribute made from its cn.
        /// </summary>
        private class PhotoPlugin : IDirSyncPlugin
        {
            public IEnumerable<ExtraAttribute> FetchDatas(string dn)
            {
                // For "CN=u5,OU=People,..." the comma is at index 5, so Substring(3, 2) gives
                // "u5".
                string cn = dn.Substring(3, dn.IndexOf(',') - 3);
                return new[] { new ExtraAttribute("photo", new[] { "photo-of-" + cn }) };
            }

            /// <summary>
            /// The remaining members do nothing or return null; Enabled is true, so the packer asks
            /// FetchDatas for each entry.
            /// </summary>
            public void Init(IDictionary<string, string> configurations, bool fullSync, string basePath) { }
            public bool Enabled { get { return true; } }
            public void HandleResultFailedEntries(IEnumerable<byte[]> guids) { }
            public void HandleResultWholeFailure() { }
            public void RemoveAllCaches() { }
            public IDictionary<byte[], string> GetFailureEntries() { return null; }
            public void RemoveAllFailureEntries() { }
            public void Refresh() { }
            public void Complete() { }
            public DirSyncPluginControl UiControl { get { return null; } }
            public string Name { get { return "photo"; } }
            public string Id { get { return "photo"; } }
        }
    }
}
