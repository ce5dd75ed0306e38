/*
 * Exposes the web service sync control as ISyncControl. DeleteIsolated reads and writes the
 * wrapped record, while VerifyEmail and RoomSyncToggle are read-only. ToWebService returns that
 * same record, so a changed DeleteIsolated is already in what it returns.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class SyncControl : ISyncControl
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncControl _syncControl;

        /// <summary>
        /// Starts from an empty web record. ObjectFactory does not offer ISyncControl, so outside
        /// callers do not get one this way.
        /// </summary>
        internal SyncControl() : this(new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncControl()) { }

        internal SyncControl(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncControl syncControl)
        {
            _syncControl = syncControl;
        }

        public bool DeleteIsolated
        {
            get
            {
                return _syncControl.deleteIsolated;
            }
            set
            {
                _syncControl.deleteIsolated = value;
            }
        }

        public bool VerifyEmail
        {
            get
            {
                return _syncControl.verifyEmail;
            }
        }

        public bool RoomSyncToggle
        {
            get
            {
                // The value is passed through from the web field toggleSyncRoom, even though the
                // two names differ.
                return _syncControl.toggleSyncRoom;
            }
        }

        internal Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.SyncControl ToWebService()
        {
            return _syncControl;
        }
    }
}
