/*
 * Exposes the web service room identifier's enabled switch as IRoomIdentifier, reading and writing
 * the wrapped record directly.
 */
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management.Internal
{
    class RoomIdentifier : IRoomIdentifier
    {
        private Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.RoomIdentifier roomIdentifier;

        /// <summary>
        /// ObjectFactory.Create&lt;IRoomIdentifier&gt; uses this constructor, which starts from an
        /// empty web record.
        /// </summary>
        internal RoomIdentifier() : this(new Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.RoomIdentifier()) { }

        internal RoomIdentifier(Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.RoomIdentifier roomIdentifier)
        {
            this.roomIdentifier = roomIdentifier;
        }

        public bool Enabled
        { 
            get 
            { 
                return roomIdentifier.enabled; 
            }
            set 
            {
                roomIdentifier.enabled = value;
            }
        }

        /// <summary>
        /// Returns the wrapped record itself, so a value set through Enabled is already in it.
        /// </summary>
        public Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1.RoomIdentifier ToWebService()
        {
            return roomIdentifier;
        }
    }
}
