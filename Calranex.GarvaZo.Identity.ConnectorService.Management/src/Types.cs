using System.Xml.Serialization;

namespace Calranex.GarvaZo.Identity.ConnectorService.Management
{
    /// <summary>
    /// Ordered from most to least verbose, so comparisons by value follow severity.
    /// </summary>
    public enum LogLevel
    {
        Debug,
        Info,
        Warn,
        Error
    }
    public enum IssuerType
    {
        Administrator,
        System
    }
    /// <summary>
    /// Member order fixes the underlying values; insert new codes only at the end to keep stored or
    /// exchanged values stable.
    /// </summary>
    public enum ReturnCode
    {
        Success,                // indicates the request completed successfully
        SuccessWithErrors,      // indicates the request was successfully processed, but some of the instructions have been ignored
        SuccessWithWarnings,    // indicates the request was successfully processed, but some of the instructions have generated warnings
        Failure,                // indicates the request hasn't been processed, possibly due to a local error
        OperationInProgress,    // indicates the request cannot be processed due to an existing operation in progress
        PermissionDenied,       // indicates the request has been denied due to insufficient privileges
        SessionExpired,         // indicates the request has been denied because the requestor could not be authenticated
        NoSuchOrganization,     // indicates the reques hasn't been processed because the specified organization is unknown
        ServiceUnavailable,     // indicates the request hasn't been processed because the service is unavailable
        UnknownMessageType,     // indicates the request hasn't been processed because it was deemed corrupt
        NoSuchTask,             // indicates the specified task id cannot be found
        TaskTypeMismatch,       // indicates the specified task id exists but it refers to a task of a different type than the one requested
        ProtocolError,          // indicates the request hasn't been processed because of a protocol error
        /// <summary>
        /// Reserved and not returned by current operations.
        /// </summary>
        Ack,                    // reservered for future use
        IllegalArgument,        // indicates the request hasn't been processed because the input provided is illegal
        NotSupported,           // indicates the operation is not supported in the current implementation
        /// <summary>
        /// Reserved and not returned by current operations.
        /// </summary>
        More,                   // reserved for future use
        Deprecated,             // indicates an operation has been deprecated
        /// <summary>
        /// Callers must look for an extra return value when this code is seen.
        /// </summary>
        ServiceSpecificReturn,  // a meta value that indicates an additional context-specific return value may be present
        Abandoned,              // The request has been abandoned
        Aborted,                // The request has been aborted
        Scheduled,              // The request has been scheduled for execution at a later time
        UnsupportedByApi        // The action requested is not supported by the current API
    }
    /// <summary>
    /// Single member, so its underlying value is zero.
    /// </summary>
    public enum ServiceType
    {
        DirSync
    }
    /// <summary>
    /// Enabled is the first member, so a defaulted Mode reads as Enabled.
    /// </summary>
    public enum Mode
    {
        /// <summary>
        /// When the connector service is in the enabled mode, it schedules and executes all executable tasks.
        /// </summary>
        Enabled,
        /// <summary>
        /// When the connector service is in the disabled mode, it does not executable any tasks.
        /// </summary>
        Disabled,
        /// <summary>
        /// When the connector service is in the paused mode, it pauses all currently running tasks and transitions them to
        /// the scheduled state.
        /// </summary>
        Paused
    }
    /// <summary>
    /// Unknown is first so an unset field defaults to it rather than to a real store.
    /// </summary>
    public enum IdentityStoreType
    {
        Unknown,
        ActiveDirectory,       // CIC's native Active Directory
        ADDS,                  // Microsoft Active Directory Domain Services
        ADLDS                  // Microsoft Active Directory Local Directory Application Server
    }
    /// <summary>
    /// FailedAuthentication is first, so a defaulted Status reads as a failure rather than Normal.
    /// </summary>
    public enum Status
    {
        FailedAuthentication,          // Indicates that the last sync attempt resulted in a failure due to a authentication error.
        MissedMultipleTimes,           // Indicates that the last sync was missed multiple times.
        MissedOnce,                    // Indicates that the last sync was missed exactly once.
        NeverConnected,                // Indicates that this connector has not successfully completed a sync.
        Normal                         // Indicates a successful sync.
    }
}
