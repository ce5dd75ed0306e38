/*
 * Checks that the LDIF writer turns a directory search result into a modify record and a deleted
 * object's GUID into a delete record. It reads one user from the local test directory server,
 * writes both records to a file in the test's bin folder, and compares the whole file, with line
 * endings normalised to "\n".
 */
using System;
using System.Collections;
using System.DirectoryServices;
using System.IO;
using System.Text;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.DirSync.Service;
using Xunit;

namespace Service.Tests
{
    public class LdifTests
    {
        [Fact]
        public void ChangedEntryAndDeletedObjectAreWrittenAsLdifModifyAndDelete()
        {
            SearchResult alice;
            using (var root = new DirectoryEntry(ServiceSetup.LdapRoot + "CN=Users,DC=dirsync,DC=test"))
            using (var searcher = new DirectorySearcher(root, "(sAMAccountName=alice)", new[] { "distinguishedName", "mail", "givenName" }))
            {
                alice = searcher.FindOne();
            }
            var file = Path.Combine(ServiceSetup.Folder, "writer.ldif");
            var deleted = Guid.NewGuid();

            // Only mail shows up as a replace block: sn is listed here but was not requested by
            // the searcher, and givenName was requested but is not listed.
            using (var writer = new LdifWriter(file, false, new Hashtable { { "mail", null }, { "sn", null } }))
            {
                writer.OutputEntry(alice, false);
                writer.OutputDeleted(deleted);
            }

            // The file is read only after the using block has disposed the writer, and the two
            // trailing empty strings make the expected text end with a blank line after the delete
            // record.
            Assert.Equal(string.Join("\n",
                "version: 1",
                // A DN with a space is written base64-encoded.
                "dn:: " + Convert.ToBase64String(Encoding.UTF8.GetBytes("CN=Alice Archer,CN=Users,DC=dirsync,DC=test")),
                "changetype: modify",
                "replace: mail",
                "mail: alice@dirsync.test",
                "-",
                "",
                "dn: <GUID=" + ConnectorUtil.HexString(deleted.ToByteArray()) + ">;",
                "changetype: delete",
                "", ""), File.ReadAllText(file).Replace("\r\n", "\n"));
        }
    }
}
