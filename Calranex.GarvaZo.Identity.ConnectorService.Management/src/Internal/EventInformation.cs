/*
 * Wraps a web-service event record for the management API. Start and end times are converted from
 * Unix time once in the constructor, while the connector, state, issuer and result wrappers are
 * created anew on each property read. DirSyncEventInformation extends it with the directory-sync
 * details carried in the record's Item. When the record marks those details as unspecified, the
 * override flag defaults to false and the deletion count to null.
 */
using System;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;
using ConnectorWebServiceV1 = Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    internal class EventInformation : IEventInformation
    {
        private ConnectorWebServiceV1.EventInformationType eventInformation;
        private System.DateTime? endTime;
        private System.DateTime startTime;

        internal EventInformation(ConnectorWebServiceV1.EventInformationType eventInformationType)
        {
            this.eventInformation = eventInformationType;
            // The end time is present only when it is flagged as specified; an event without it
            // gets a null EndTime.
            if (eventInformation.endTimeSpecified)
            {
                endTime = DateTimeUtils.UnixTimeToDateTime(eventInformation.endTime);
            }
            else
            {
                endTime = null;
            }

            // The start time has no specified flag and is always converted.
            startTime = DateTimeUtils.UnixTimeToDateTime(eventInformation.startTime);
        }

        public IConnectorType ConnectorType
        {
            get
            {
                // Connector and event state return null when absent, whereas Issuer and Result
                // below are wrapped even when their record field is null.
                if (eventInformation.connector != null)
                {
                    return new ConnectorType(eventInformation.connector);
                }
                return null;
            }
        }

        public System.DateTime? EndTime
        {
            get
            {
                return endTime;
            }
        }

        public IEventState EventState
        {
            get
            {
                if (eventInformation.eventState != null)
                {
                    return new EventState(eventInformation.eventState);
                }
                return null;
            }
        }

        public IIssuer Issuer
        {
            get
            {
                return new Issuer(eventInformation.issuer);
            }
        }

        public IReturnInformation Result
        {
            get
            {
                return new ReturnInformation(eventInformation.result);
            }
        }

        public System.DateTime StartTime
        {
            get
            {
                return startTime;
            }
        }

        public EventType EventType
        {
            get
            {
                return EnumConverter.ToApi(eventInformation.type);
            }
        }
    }

    internal class DirSyncEventInformation : EventInformation, IDirSyncEventInformation
    {
        private ConnectorWebServiceV1.DirSyncEventInformationType dirSyncEventInformationType;
        /// <summary>
        /// Stays false unless the record marks the flag as specified.
        /// </summary>
        private bool deleteThresholdOverrideRequested = false;
        /// <summary>
        /// Stays null unless the record marks the count as specified, so callers can tell a count
        /// of zero from a missing count.
        /// </summary>
        private long? numberToBeDeleted;

        internal DirSyncEventInformation(ConnectorWebServiceV1.EventInformationType eventInformationType)
            : base(eventInformationType)
        {
            // The cast requires the event's Item to be the directory-sync payload; any other item
            // type throws InvalidCastException.
            this.dirSyncEventInformationType = (ConnectorWebServiceV1.DirSyncEventInformationType)eventInformationType.Item;
            if (dirSyncEventInformationType.deleteThresholdOverrideRequestedSpecified)
            {
                deleteThresholdOverrideRequested = dirSyncEventInformationType.deleteThresholdOverrideRequested;
            }

            if (dirSyncEventInformationType.numToBeDeletedSpecified)
            {
                numberToBeDeleted = dirSyncEventInformationType.numToBeDeleted;
            }
        }

        public bool DeleteThresholdOverrideRequested
        {
            get
            {
                return deleteThresholdOverrideRequested;
            }
        }

        public long? NumberToBeDeleted
        {
            get
            {
                return numberToBeDeleted;
            }
        }
    }
}
