/*
 * Tests the avatar plug-in against the test directory and a local HTTP server. The first test
 * serves one image on a free port, reads alice from the directory, and checks that the plug-in
 * requests the address its pattern builds from her mail attribute. It also checks that no data is
 * given once the server is gone. The second test round-trips the plug-in's settings through its
 * settings page.
 */
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Calranex.GarvaZo.Identity.DirSync.Service;
using Calranex.GarvaZo.Identity.DirSync.Service.Plugins.Avatar;
using Xunit;

namespace Service.Tests
{
    public class AvatarTests
    {
        [Fact]
        public void AvatarIsFetchedFromTheWebAddressItsPatternBuildsFromTheEntry()
        {
            var image = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
            // Port 0 lets the system pick a free port; the probe is stopped so HttpListener can
            // take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            // Answers a single request: 200 only for the expected path, 404 otherwise, and returns
            // the path for the assertion.
            var served = Task.Run(() =>
            {
                var context = listener.GetContext();
                var path = context.Request.Url.AbsolutePath;
                context.Response.StatusCode = path == "/avatars/alice.png" ? 200 : 404;
                context.Response.OutputStream.Write(image, 0, image.Length);
                context.Response.Close();
                return path;
            });
            SearchResult alice;
            using (var root = new DirectoryEntry(ServiceSetup.LdapRoot + "CN=Users,DC=dirsync,DC=test"))
            using (var searcher = new DirectorySearcher(root, "(sAMAccountName=alice)", new[] { "distinguishedName", "objectClass", "mail" }))
            {
                alice = searcher.FindOne();
            }

            var plugin = new AvatarPlugin();
            plugin.Init(new Dictionary<string, string>
            {
                { "enabled", "YES" }, { "type", "Web" }, { "pattern", "http://127.0.0.1:" + port + "/avatars/{mail:^[^@]+}.png" }
            }, true, ServiceSetup.LdapRoot + "DC=dirsync,DC=test");
            plugin.RemoveAllCaches();
            var dn = ADUtil.GetDN(alice);
            Assert.Equal(new[] { "mail" }, plugin.ExtraAttributesInAd);
            // The two-argument call returns null; the image comes from the DN-only call that
            // follows it.
            Assert.Null(plugin.FetchDatas(dn, alice));
            var datas = plugin.FetchDatas(dn).ToList();
            listener.Stop();

            Assert.Equal("/avatars/alice.png", served.Result);
            Assert.Equal(image, datas.Single(d => d.Key == "___avatar___").Values.Cast<byte[]>().Single());

            // With the server gone the load fails; this directory's DNs carry no GUID part, so the
            // failure is not recorded and no data is given.
            plugin.FetchDatas(dn, alice);
            Assert.Null(plugin.FetchDatas(dn));
        }

        [Fact]
        public void SettingsPageGivesBackTheKeysThePluginReads()
        {
            var configuration = new Dictionary<string, string> { { "enabled", "YES" }, { "type", "AD" }, { "pattern", "thumbnailPhoto" } };
            using (var page = new AvatarControl())
            {
                page.Init(configuration);
                // Both sides are sorted by key, since dictionary order is not fixed.
                Assert.Equal(configuration.OrderBy(p => p.Key), page.GetCurrentConfiguration().OrderBy(p => p.Key));
            }
        }
    }
}
