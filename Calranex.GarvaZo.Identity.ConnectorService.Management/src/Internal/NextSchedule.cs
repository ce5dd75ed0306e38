/*
 * Read-only view of one scheduled event from the web service. The constructor converts the issuer
 * and the timestamp once, and EventType is mapped on each read. ServiceInformation builds one for
 * each nextEvent entry.
 */
using System;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class NextSchedule : INextSchedule
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NextSchedule nextSchedule;
        private IIssuer issuer;
        private DateTime? time;
        internal NextSchedule(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.NextSchedule nextSchedule)
        {
            this.nextSchedule = nextSchedule;

            this.issuer = new Issuer(this.nextSchedule.issuer);

            // A time of 0 becomes a null Time instead of the epoch shifted by the local offset.
            // Callers must check Time for null.
            if (this.nextSchedule.time == 0)
            {
                this.time = null;
            }
            else
            {
                this.time = DateTimeUtils.UnixTimeToDateTime(this.nextSchedule.time);
            }
        }

        public IIssuer Issuer
        {
            get { return issuer; }
        }

        public DateTime? Time
        {
            get { return time; }
        }

        public EventType EventType
        {
            get { return EnumConverter.ToApi(nextSchedule.type); }
        }
    }
}
