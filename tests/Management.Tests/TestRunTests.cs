using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Xunit;

namespace Management.Tests
{
    /// <summary>
    /// The manager hands the cloud's dry-run query to the service in the file testrun.req of the
    /// data folder; the service (DirSyncTestRun) reads it back with an XmlSerializer. The cloud's
    /// report comes back into testrun.result.
    /// </summary>
    public class TestRunTests
    {
        public TestRunTests()
        {
            ServiceConfig.Ensure();
        }

        [Fact]
        public void QueryIsWrittenAsTheServiceReadsItAndRemovedAfterwards()
        {
            var query = new RunSynchronizationQueryMessage
            {
                @base = "DC=example,DC=com",
                filter = "(objectClass=user)",
                attribute = new[] { "cn", "mail" },
                scope = LdapSearchScope.Subtree,
                version = 3,
                digestAlgorithm = "SHA256",
                syncBases = new[] { "OU=People,DC=example,DC=com" },
                flag = new[] { OperationalFlags.TestRun },
                domain = new SyncDomain { domainName = "example.com" }
            };

            using (var testRun = new TestRun(query.domain))
            {
                // Start() opens the service controller before it asks the cloud for the query;
                // with no Windows service here it stops at its status, so the controller is
                // given as Start() would.
                typeof(TestRun).GetField("sc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(testRun, new DirSyncWindowsServiceCommand());

                // Telling the service to process the file fails, as it is not running.
                Assert.Equal(TestRunResult.ServiceNotRunning, testRun.RequestDirSyncGWQuery(query));

                RunSynchronizationQueryMessage read;
                using (var fs = new FileStream(TestRun.TestRunRequestFile, FileMode.Open))
                {
                    read = (RunSynchronizationQueryMessage)new XmlSerializer(typeof(RunSynchronizationQueryMessage)).Deserialize(fs);
                }
                Assert.Equal(query.@base, read.@base);
                Assert.Equal(query.filter, read.filter);
                Assert.Equal(query.attribute, read.attribute);
                Assert.Equal(3u, read.version);
                Assert.Equal("SHA256", read.digestAlgorithm);
                Assert.Equal(query.syncBases, read.syncBases);
                Assert.Equal(query.flag, read.flag);
                Assert.Equal("example.com", read.domain.domainName);
            }
            Assert.False(File.Exists(TestRun.TestRunRequestFile));
        }

        /// <summary>
        /// The report arrives gzipped with the digest of its plain text (TestRunWS hands it to
        /// DSSyncWS.DownloadFile); it is unpacked in place, and a digest that does not match fails.
        /// </summary>
        [Fact]
        public void ReportIsUnpackedIntoTheResultFileAndCheckedAgainstItsDigest()
        {
            byte[] key = { 3, 1, 4, 1, 5 };
            byte[] report = Encoding.UTF8.GetBytes("Users: 2 added, 1 changed\nGroups: 1 added\n");
            byte[] packed;
            using (var ms = new MemoryStream())
            {
                using (var gzip = new GZipStream(ms, CompressionMode.Compress))
                {
                    gzip.Write(report, 0, report.Length);
                }
                packed = ms.ToArray();
            }
            Directory.CreateDirectory(DSConfig.DataDirectory);
            try
            {
                Assert.False(DSSyncWS.DownloadFile(Report(new HMACSHA256(key).ComputeHash(report), key), packed));
                Assert.Equal(report, File.ReadAllBytes(TestRun.TestRunResultFile));

                byte[] otherDigest = new HMACSHA256(key).ComputeHash(packed);
                Assert.Throws<CloudConnectorException>(() => DSSyncWS.DownloadFile(Report(otherDigest, key), packed));
            }
            finally
            {
                File.Delete(TestRun.TestRunResultFile);
            }
        }

        private static DirSyncDownloadInfo Report(byte[] digest, byte[] key)
        {
            return new DirSyncDownloadInfo
            {
                FileName = TestRun.TestRunResultFile,
                CompressionAlgorithm = CompressionType.gzip,
                Digest = digest,
                DigestAlgorithm = "HMACSHA256",
                DigestKey = key,
                More = false
            };
        }
    }
}
