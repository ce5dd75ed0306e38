/*
 * Builds a read-only snapshot of service status from a web service reply. The constructor converts
 * the connector status, past events, next scheduled events and statistics into adapter objects
 * once, and the properties hand out those lists. Only ServiceMode is translated again on each
 * read.
 */
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class ServiceInformation : IServiceInformation
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ServiceInformationType serviceInformation;
        /// <summary>
        /// These four lists are filled once by the constructor and never replaced afterwards.
        /// </summary>
        private IList<IConnectorStatus> connectorStatus;
        private IList<IEventInformation> eventInformation;
        private IList<INextSchedule> nextEvent;
        private IList<IStatistics> statistics;

        internal ServiceInformation(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ServiceInformationType serviceInformation)
        {
            this.serviceInformation = serviceInformation;

            // Each list is built the same way. A missing web array gives an empty list, not null,
            // and AsReadOnly keeps callers from adding or removing entries.
            List<IConnectorStatus> cs = new List<IConnectorStatus>();
            if (this.serviceInformation.connectorStatus != null)
            {
                foreach (Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.ConnectorStatusType webCS in this.serviceInformation.connectorStatus)
                {
                    cs.Add(new ConnectorStatus(webCS));
                }
            }
            
            connectorStatus = cs.AsReadOnly();

            List<IEventInformation> ei = new List<IEventInformation>();
            if (this.serviceInformation.eventInformation != null)
            {
                foreach (Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.EventInformationType webEi in this.serviceInformation.eventInformation)
                {
                    // An event whose Item is directory sync event information becomes a
                    // DirSyncEventInformation. Every other event, including one with a null Item,
                    // becomes a plain EventInformation, so the list keeps one entry per web event.
                    if (webEi.Item != null && webEi.Item is Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.DirSyncEventInformationType)
                    {
                        ei.Add(new DirSyncEventInformation(webEi));
                    }
                    else
                    {
                        ei.Add(new EventInformation(webEi));
                    }
                }
            }
            
            this.eventInformation = ei.AsReadOnly();

            List<INextSchedule> ns = new List<INextSchedule>();
            if (this.serviceInformation.nextEvent != null)
            {
                foreach (Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NextSchedule webNs in this.serviceInformation.nextEvent)
                {
                    ns.Add(new NextSchedule(webNs));
                }
            }
            this.nextEvent = ns.AsReadOnly();

            List<IStatistics> sl = new List<IStatistics>();
            // Only Items is checked here. Entries that are not DirSyncDomainStatistics are
            // skipped, so Statistics can hold fewer entries than Items.
            if (this.serviceInformation.statistics.Items != null)
            {
                foreach (object webSl in this.serviceInformation.statistics.Items)
                {
                    Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.DirSyncDomainStatistics webDSL = webSl as Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.DirSyncDomainStatistics;
                    if (webDSL != null)
                    {
                        sl.Add(new DirSyncDomainStatistics(webDSL));
                    }
                }
            }
            this.statistics = sl.AsReadOnly();
        }

        public IList<IConnectorStatus> ConnectorStatus
        {
            get { return connectorStatus; }
        }

        public IList<IEventInformation> EventInformation {
            get { return eventInformation; }
        }

        public IList<INextSchedule> NextScheduledEvent {
            get { return nextEvent; }
        }

        public Calranex.GarvaZo.Identity.ConnectorService.Management.Mode ServiceMode
        {
            get { return EnumConverter.ToApi(serviceInformation.serviceMode); }
        }

        public IList<IStatistics> Statistics
        {
            get { return statistics; }
        }
    }
}
