using Calranex.GarvaZo.Identity.DirSync.Common;
using Xunit;

namespace Ldap.Tests
{
    /// <summary>
    /// AdLdsUtils against the LDAP stand-in, which holds the AD LDS partition
    /// CN=DirSyncLds,DC=lds,DC=test on 127.0.0.1:13890 (stubs/ldap/seed-lds.ldif).
    /// </summary>
    public class AdLdsTests
    {
        private const string Host = "127.0.0.1";
        private const int Port = 13890;

        [Fact]
        public void CanAccess_ThePartitionTheInstanceHolds()
        {
            Assert.True(AdLdsUtils.CanAccess(Host, Port, "CN=DirSyncLds,DC=lds,DC=test"));
        }

        [Fact]
        public void CanAccess_IsFalseForAPartitionTheInstanceDoesNotHold()
        {
            Assert.False(AdLdsUtils.CanAccess(Host, Port, "CN=Elsewhere,DC=lds,DC=test"));
        }
    }
}
