using System.ComponentModel;
using System.Windows.Forms;
using Calranex.GarvaZo.Identity.DirSync.CloudConnectorManager;
using Xunit;

namespace Manager.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Filters the form check rejects before the directory is asked: unbalanced or stray text
        /// between children, a child without "=", a bad or cut escape.
        /// </summary>
        [Theory]
        [InlineData("cn=a")]
        [InlineData("(&(cn=a)x(sn=b))")]
        [InlineData("(&(cn=a)(sn=b)")]
        [InlineData("(|(cn))")]
        [InlineData("(cn=a\\zz)")]
        [InlineData("(cn=a\\")]
        public void MalformedLdapFilter_IsRejected(string filter)
        {
            Assert.False(Util.ValidateLdapFilter(filter));
        }

        [Fact]
        public void EmptyLdapFilter_NeedsNoCheck()
        {
            Assert.True(Util.ValidateLdapFilter(string.Empty));
        }

        [Theory]
        [InlineData("admin@example.com", true)]
        [InlineData("Admin Name <admin@example.com>", true)]
        [InlineData("admin.example.com", false)]
        [InlineData("", false)]
        public void NotificationEmail_FormatCheck(string mail, bool valid)
        {
            Assert.Equal(valid, Util.VerifyEmail(mail));
        }

        /// <summary>
        /// The cloud address typed in discovery: a bare host gets https and the service's default
        /// path, a given path is kept, a scheme other than http(s) is refused.
        /// </summary>
        [Theory]
        [InlineData("cloud.example.com", "https://cloud.example.com/SynchronizationService-v1_0/")]
        [InlineData("http://127.0.0.1:18080/Other/", "http://127.0.0.1:18080/Other/")]
        [InlineData("ftp://cloud.example.com", null)]
        public void DiscoveryAddress_MadeIntoServiceUri(string typed, string expected)
        {
            System.Uri uri = Util.MakeUri(typed);
            Assert.Equal(expected, uri == null ? null : uri.ToString());
        }

        /// <summary>
        /// Apply asks before saving and Cancel warns of unsaved changes whenever any of the three
        /// kinds of change was found; a validation error alone is not a change.
        /// </summary>
        [Fact]
        public void ConfigurationCheck_ChangedWhenAnyKindOfChange()
        {
            Assert.False(new ConfigurationCheck { ErrorString = "x" }.ConfigChanged);
            Assert.True(new ConfigurationCheck { CloudConfigChanged = true }.ConfigChanged);
            Assert.True(new ConfigurationCheck { DryRunNeeded = true }.ConfigChanged);
            Assert.True(new ConfigurationCheck { FullSyncNeeded = true }.ConfigChanged);
        }

        /// <summary>
        /// The notification grid binds its Mail and VerifyStatus columns by property name; a row
        /// edited in the grid lands in the receiver the list holds.
        /// </summary>
        [Fact]
        public void NotificationRows_BindToReceivers()
        {
            var rows = new BindingList<NotificationReceiver> { new NotificationReceiver("a@example.com") };
            rows[0].VerifyStatus = NotificationVerifyStatus.NotFound;
            using (var form = new Form())
            using (var grid = new DataGridView { AutoGenerateColumns = false })
            {
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Mail", DataPropertyName = "Mail" });
                grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "VerifyStatus", DataPropertyName = "VerifyStatus" });
                form.Controls.Add(grid);
                grid.DataSource = rows;
                form.CreateControl();
                grid.CreateControl();

                Assert.Equal("a@example.com", grid.Rows[0].Cells["Mail"].Value);
                Assert.Equal(NotificationVerifyStatus.NotFound, grid.Rows[0].Cells["VerifyStatus"].Value);

                grid.Rows[0].Cells["Mail"].Value = "b@example.com";
                Assert.Equal("b@example.com", rows[0].Mail);
            }
        }
    }
}
