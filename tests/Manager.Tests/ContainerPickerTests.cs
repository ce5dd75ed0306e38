using System.Collections.Generic;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Xunit;

namespace Manager.Tests
{
    /// <summary>
    /// Choosing base DNs on the object selection tab: the picker lists the containers of the domain's
    /// replica, read from the LDAP stand-in (127.0.0.1:13890, domain DC=dirsync,DC=test, started by
    /// tests/run.sh), with the DNs already configured ticked.
    /// </summary>
    public class ContainerPickerTests
    {
        [Fact]
        public void ListsTheReplicasContainers_WithTheConfiguredOnesTicked()
        {
            var replica = new AdReplica { Hostname = "127.0.0.1", LdapPort = 13890, BaseDn = "DC=dirsync,DC=test", Type = AdReplicaType.ADDS };

            using (var picker = new ContainerPicker(replica, new List<string> { "CN=Users,DC=dirsync,DC=test" }))
            {
                var list = (CheckedListBox)picker.Controls["lstContainers"];

                Assert.Contains("DC=dirsync,DC=test", list.Items.Strings());
                Assert.Contains("CN=Computers,DC=dirsync,DC=test", list.Items.Strings());
                Assert.Equal(new[] { "CN=Users,DC=dirsync,DC=test" }, list.CheckedItems.Strings());
            }
        }
    }

    static class ListExtensions
    {
        public static List<string> Strings(this System.Collections.IEnumerable items)
        {
            var result = new List<string>();
            foreach (object item in items)
            {
                result.Add((string)item);
            }
            return result;
        }
    }
}
