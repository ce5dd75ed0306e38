using Calranex.GarvaZo.Identity.ConnectorService.Management;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager;
using Xunit;

namespace Manager.Tests
{
    /// <summary>
    /// After sign-in the bound domain is checked before it is used: a domain stored as AD LDS is
    /// checked on its own host, port and partition (here the LDAP stand-in's LDS partition, started
    /// by tests/run.sh), not against the AD forest.
    /// </summary>
    public class DomainTests
    {
        [Fact]
        public void LdsDomain_IsCheckedOnItsHostPortAndPartition()
        {
            ISyncDomain domain = ConnectorManagerFactory.CreateObject<ISyncDomain>();
            domain.IdentityStoreType = IdentityStoreType.ADLDS;
            domain.DomainName = "CN=DirSyncLds,DC=lds,DC=test";
            domain.LdsHost = "127.0.0.1";
            domain.LdsPort = 13890;

            Assert.True(Util.IsValidDomain(domain));
        }
    }
}
