using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Xunit;

namespace Management.Tests
{
    /// <summary>
    /// The manager hands the cloud's dry-run query to the service in the file testrun.req of the
    /// data folder; the service (DirSyncTestRun) reads it back with an XmlSerializer.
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
    }
}
