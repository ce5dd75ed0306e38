/*
 * Wraps the per-domain directory-sync statistics from the web service. It exposes the domain name,
 * read from the record on each call, and a read-only list of object-count wrappers that is built
 * once at construction.
 */
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class DirSyncDomainStatistics : IDirSyncDomainStatistics
    {
        private ConnectorWebServiceV1.DirSyncDomainStatistics dirSyncDomainStatistics;
        private IList<IObjectCount> objectCount;

        internal DirSyncDomainStatistics(ConnectorWebServiceV1.DirSyncDomainStatistics dirSyncDomainStatistics)
        {
            this.dirSyncDomainStatistics = dirSyncDomainStatistics;
            List<IObjectCount> list = new List<IObjectCount>();
            // A null statistics record and a null count array both produce an empty list here
            // rather than failing.
            if (dirSyncDomainStatistics != null && dirSyncDomainStatistics.objectCount != null)
            {
                foreach (ConnectorWebServiceV1.ObjectCount objCount in this.dirSyncDomainStatistics.objectCount)
                {
                    list.Add(new ObjectCount(objCount));
                }
            }
            // Read-only wrapping means callers cannot add or remove counts through ObjectCount.
            this.objectCount = list.AsReadOnly();
        }

        public string DomainName
        {
            get
            {
                return dirSyncDomainStatistics.domainName;
            }
        }

        public IList<IObjectCount> ObjectCount
        {
            get
            {
                return this.objectCount;
            }
        }
    }
}
