/*
 * Holds sync options: DeleteIsolated can be set, while VerifyEmail and RoomSyncToggle are
 * read-only.
 */
using System;
using System.Xml.Serialization;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface ISyncControl
    {
        Boolean DeleteIsolated { get; set; }
        Boolean VerifyEmail { get; }
        Boolean RoomSyncToggle { get; }
    }
}
