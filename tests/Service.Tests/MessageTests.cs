using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Common;
using Calranex.GarvaZo.Identity.DirSync.Common.Plugins;
using Calranex.GarvaZo.Identity.DirSync.Service;
using Xunit;

namespace Service.Tests
{
    /// <summary>
    /// The cloud's messages that need no Active Directory, handed to the handlers the service
    /// gives ConnectorWS at start.
    /// </summary>
    public class MessageTests
    {
        private const string Domain = "dirsync.test";
        /// <summary>
        /// One cookie is used both to save a domain's GUID cache and to load it in the next sync,
        /// so every test writes and reads back under this value.
        /// </summary>
        private static readonly byte[] Cookie = { 1, 2, 3, 4 };
        private readonly Guid _a = Guid.NewGuid();
        private readonly Guid _b = Guid.NewGuid();

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test; Ensure starts
        /// the service wiring only once per process, while the two clears reset static state.
        /// </summary>
        public MessageTests()
        {
            ServiceSetup.Ensure();
            DirSyncGuidPresence.ClearGotGuids();
            SyncTask.Clear();
        }

        [Fact]
        public void UpdateGuidMessagesWriteTheGuidCacheTheNextSyncLoads()
        {
            var gp = new DirSyncGuidPresence(Domain, true);
            // Ties task id t-guid to the cookie, which is what lets the GUID messages for that
            // task end up in the cache that LoadGuids(Cookie) reads at the end.
            gp.SetGuidPresenceInfo("t-guid", Cookie);
            var other = new UpdateGUIDMessage { domainName = "other.test", guid = new[] { _a.ToByteArray() } };
            // A GUID message naming a different domain than the task's is refused with a
            // DirSyncException.
            Assert.Throws<DirSyncException>(() => ConnectorWS.Instance.DirSyncServiceDelegate(
                ServiceSetup.DirSyncMessage("t-guid", ReturnCode.ok, other)));

            // A moreDataExpected part returns true and the ok part that follows finishes the task;
            // since both _a and _b load afterwards, GUIDs from every part are kept, not only those
            // of the last one.
            Assert.True(ConnectorWS.Instance.DirSyncServiceDelegate(ServiceSetup.DirSyncMessage("t-guid", ReturnCode.moreDataExpected,
                new UpdateGUIDMessage { domainName = Domain, guid = new[] { _a.ToByteArray() } })));
            Assert.True(ConnectorWS.Instance.DirSyncServiceDelegate(ServiceSetup.DirSyncMessage("t-guid", ReturnCode.ok,
                new UpdateGUIDMessage { domainName = Domain, guid = new[] { _b.ToByteArray() } })));

            using (var next = new DirSyncGuidPresence(Domain, false))
            {
                Assert.True(next.LoadGuids(Cookie));
                Assert.True(next.IsPresent(_a) && next.IsPresent(_b));
            }
        }

        [Fact]
        public void DirSyncRejectMessageDropsTheGuidsOfItsRequestOnly()
        {
            using (var gp = new DirSyncGuidPresence(Domain, false))
            {
                gp.AddGuid(_a, true);
                gp.AddGuid(_b, true);
                // The request is registered with Cookie and with gp as its GUID presence, so the
                // reject handler reaches gp through the task id.
                ServiceSetup.RegisterRequest("t-rej", Domain, Cookie, gp);
                // A reject whose cookie differs from the registered request's cookie throws and
                // leaves gp untouched, as the next assertion shows.
                var wrongCookie = new DirSyncRejectMessage { domainName = Domain, cookie = new byte[] { 9 }, guid = new[] { _a.ToByteArray() } };
                Assert.Throws<DirSyncException>(() => ConnectorWS.Instance.DirSyncServiceDelegate(
                    ServiceSetup.DirSyncMessage("t-rej", ReturnCode.success, wrongCookie)));
                Assert.True(gp.IsPresent(_a));

                var reject = new DirSyncRejectMessage { domainName = Domain, cookie = Cookie, guid = new[] { _a.ToByteArray() } };
                // A matching reject returns false and removes only the GUIDs it lists: _a goes
                // while _b stays.
                Assert.False(ConnectorWS.Instance.DirSyncServiceDelegate(ServiceSetup.DirSyncMessage("t-rej", ReturnCode.success, reject)));
                Assert.False(gp.IsPresent(_a));
                Assert.True(gp.IsPresent(_b));
            }
        }

        [Fact]
        public void ResultCodeMessageSavesTheGuidsCompletesTheTaskAndReportsToPlugins()
        {
            var plugin = new RecordingPlugin();
            // The result built by Result reports _a as a partial failure for this plug-in, so the
            // handler calls HandleResultFailedEntries before Complete, giving the two calls in
            // that order.
            var request = RegisterUploadedRequest("t-res", plugin);

            Assert.True(ConnectorWS.Instance.ResultCodeDelegate(Result("t-res", ReturnCode.success, plugin)));

            // On success the task leaves SyncTask and the GUIDs are saved under the upload's
            // EndCookie; the request itself was registered with a null cookie, so loading with
            // Cookie works only through that end cookie.
            Assert.Null(SyncTask.Get("t-res"));
            Assert.Equal(new[] { "failed:" + _a, "complete" }, plugin.Calls);
            using (var next = new DirSyncGuidPresence(Domain, false))
            {
                Assert.True(next.LoadGuids(Cookie));
                Assert.True(next.IsPresent(_a));
            }
        }

        [Fact]
        public void ResultWithoutServersLeavesTheTaskOpenAndThePluginsUntold()
        {
            var plugin = new RecordingPlugin();
            var request = RegisterUploadedRequest("t-nos", plugin);

            // With noServersAvailable the handler still returns true, but the task stays
            // registered and no plug-in is called, so the test disposes the request's GUID
            // presence itself.
            Assert.True(ConnectorWS.Instance.ResultCodeDelegate(Result("t-nos", ReturnCode.noServersAvailable, plugin)));

            Assert.Same(request, SyncTask.Get("t-nos"));
            Assert.Empty(plugin.Calls);
            ((IDisposable)ServiceSetup.Get(request, "gp")).Dispose();
        }

        /// <summary>
        /// A full sync of one object whose upload is done and whose plug-in is enabled.
        /// </summary>
        private ADRequest RegisterUploadedRequest(string task, RecordingPlugin plugin)
        {
            var gp = new DirSyncGuidPresence(Domain, true);
            gp.AddGuid(_a, true);
            var request = ServiceSetup.RegisterRequest(task, Domain, null, gp);
            // GetUninitializedObject creates the upload info without running any constructor,
            // leaving EndCookie as the only field set.
            var upload = (DirSyncUploadInfo)FormatterServices.GetUninitializedObject(typeof(DirSyncUploadInfo4ZipAll));
            upload.EndCookie = Cookie;
            ServiceSetup.Set(request, "uploadInfo", upload);
            // The enabled plug-in list is a non-public property, set through reflection so that
            // the result handler reports to the recording plug-in.
            typeof(ADRequest).GetProperty("EnabledDirSyncPlugins", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(request, new IDirSyncPlugin4Ad[] { plugin });
            return request;
        }

        private ServiceMessageType Result(string task, ReturnCode code, RecordingPlugin plugin)
        {
            // The report matches the plug-in by name and carries one GUID, _a, marked as a partial
            // failure.
            var report = new DirSyncPluginResultReportType { name = plugin.Name, code = DirSyncPluginReturnCode.PartialFailure, guids = new[] { _a.ToByteArray() } };
            return new ServiceMessageType
            {
                taskID = task,
                serviceInformation = new ReturnInformationWithLogType { code = code, pluginResultReports = new[] { report } },
                Item = new ResultCodeMessage()
            };
        }

        /// <summary>
        /// Records only the result callbacks as strings, in call order; every other member returns
        /// a fixed value or does nothing.
        /// </summary>
        private sealed class RecordingPlugin : IDirSyncPlugin4Ad
        {
            public readonly List<string> Calls = new List<string>();
            public string Name { get { return "Recording"; } }
            public string Id { get { return "Recording-Id"; } }
            public bool Enabled { get { return true; } }
            public DirSyncPluginControl UiControl { get { return null; } }
            public IEnumerable<string> ExtraAttributesInAd { get { return new string[0]; } }
            public void Init(IDictionary<string, string> configurations, bool fullSync, string basePath) { }
            public IEnumerable<ExtraAttribute> FetchDatas(string dn) { return null; }
            public IEnumerable<ExtraAttribute> FetchDatas(string dn, System.DirectoryServices.SearchResult result) { return null; }
            public bool HasPendingDatas() { return false; }
            /// <summary>
            /// Each failed GUID is recorded as "failed:" plus its Guid text, which is the form the
            /// assertion on Calls expects.
            /// </summary>
            public void HandleResultFailedEntries(IEnumerable<byte[]> guids) { Calls.AddRange(guids.Select(g => "failed:" + new Guid(g))); }
            public void HandleResultWholeFailure() { Calls.Add("whole failure"); }
            public void RemoveAllCaches() { }
            public IDictionary<byte[], string> GetFailureEntries() { return new Dictionary<byte[], string>(); }
            public void RemoveAllFailureEntries() { }
            public void Refresh() { }
            public void Complete() { Calls.Add("complete"); }
        }
    }
}
