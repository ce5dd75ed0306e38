using System.Reflection;
using System.Runtime.Serialization;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using Calranex.GarvaZo.Identity.DirSync.Service;
using Xunit;

namespace Service.Tests
{
    public class SearchFlagTests
    {
        /// <summary>
        /// A sync request from the cloud carries its operational flags: it runs with
        /// the DirSync control, and so with GUID presence and an upload. A generic query carries
        /// none: a plain search, which leaves the domain's GUID cache alone.
        /// </summary>
        [Fact]
        public void TheFlagsTheCloudSendsDecideTheSearch()
        {
            var sync = Request(new[] { OperationalFlags.SyncObjectSecurity });
            Assert.True(Has(sync, SearchFlag.UseDirSyncControl));
            Assert.True(Has(sync, SearchFlag.DirSyncObjectSecurity));
            Assert.False(Has(sync, SearchFlag.DirSyncParentsFirst));
            Assert.False(Has(sync, SearchFlag.TestRun));

            var query = Request(null);
            Assert.False(Has(query, SearchFlag.UseDirSyncControl));
            Assert.False(Has(query, SearchFlag.TestRun));
        }

        private static ADRequest Request(OperationalFlags[] flags)
        {
            var request = (ADRequest)FormatterServices.GetUninitializedObject(typeof(ADRequest));
            ServiceSetup.Set(request, "queryMessage", new RunSynchronizationQueryMessage { flag = flags });
            return request;
        }

        private static bool Has(ADRequest request, SearchFlag flag)
        {
            return (bool)typeof(ADRequest).GetMethod("HasDirSyncFlag", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(request, new object[] { flag });
        }
    }
}
