/*
 * Public read-only views of service status and the small configuration items they refer to:
 * connector status, past events with progress, next scheduled events, issuers, mappings,
 * notification receivers, return information and the room identifier switch. The internal adapters
 * in this library implement several of them over web service records. ServiceInformation returns
 * them in read-only lists.
 */
using System;
using System.Collections.Generic;
using Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    public interface IConnectorStatus
    {
        IConnectorType ConnectorType { get; }
        /// <summary>
        /// Nullable, so a connector without a known last connection reports null.
        /// </summary>
        DateTime? LastConnectionTime { get; }
        string AppVersion { get; }
        Status Status { get; }
    }

    public interface IEventInformation
    {
        IConnectorType ConnectorType { get; }
        DateTime? EndTime { get; }
        IEventState EventState { get; }
        IIssuer Issuer { get; }
        IReturnInformation Result { get; }
        /// <summary>
        /// Not nullable, unlike EndTime, so every event has a start time while an event without an
        /// end reports EndTime as null.
        /// </summary>
        DateTime StartTime { get; }
        EventType EventType { get; }
    }

    public interface IEventState
    {
        string Phase { get; }
        int MainUploadProgress{ get; }
        int MainProcessProgress{ get; }
        int PluginUploadProgress{ get; }
        int PluginProcessProgress { get; }
    }

    public interface IDirSyncEventInformation : IEventInformation
    {
        bool DeleteThresholdOverrideRequested { get; }
        /// <summary>
        /// Nullable, so a missing count is kept distinct from zero.
        /// </summary>
        long? NumberToBeDeleted { get; }
    }

    public interface INextSchedule
    {
        IIssuer Issuer { get; }
        /// <summary>
        /// Null when the service sent a time of 0, as NextSchedule converts it.
        /// </summary>
        DateTime? Time { get; }
        EventType EventType { get; }
    }

    public interface IConnectorType
    {
        /// <summary>
        /// Name and AutoUpgrade can be set, while Guid and ServiceType are read-only.
        /// </summary>
        string Name { get; set; }
        byte[] Guid { get; }
        ServiceType ServiceType { get; }
        bool AutoUpgrade { get; set; }
    }

    public interface IIssuer
    {
        string IssuerId { get; }
        Calranex.GarvaZo.Identity.ConnectorService.Management.IssuerType IssuerType { get; }
    }

    public interface IMapping
    {
        string From { get; set; }
        FromType FromType { get; set; }
        string To { get; }
        /// <summary>
        /// Null when the web mapping had no options, not an empty list.
        /// </summary>
        IList<string> Options { get; }
        bool Required { get; }
    }

    public interface INotificationReceiversConfig
    {
        string[] Receivers { get; set; }
        bool Enabled { get; set; }
    }

    public interface IReturnInformation
    {
        string Message { get; }
        ReturnCode ReturnCode { get; }
        string ServiceCode { get; }
    }

    public interface IRoomIdentifier
    {
        bool Enabled { get; set; }
    }
}
