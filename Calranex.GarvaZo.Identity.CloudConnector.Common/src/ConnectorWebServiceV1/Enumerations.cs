namespace Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1 {
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    public enum ReturnCode {
        
        /// <remarks/>
        success,
        
        /// <remarks/>
        successWithErrors,
        
        /// <remarks/>
        successWithWarnings,
        
        /// <remarks/>
        failure,
        
        /// <remarks/>
        operationInProgress,
        
        /// <remarks/>
        permissionDenied,
        
        /// <remarks/>
        sessionExpired,
        
        /// <remarks/>
        noSuchOrganization,
        
        /// <remarks/>
        serviceUnavailable,
        
        /// <remarks/>
        unknownMessageType,
        
        /// <remarks/>
        noSuchTask,
        
        /// <remarks/>
        taskTypeMismatch,
        
        /// <remarks/>
        protocolError,
        
        /// <remarks/>
        ack,
        
        /// <remarks/>
        illegalArgument,
        
        /// <remarks/>
        notSupported,
        
        /// <remarks/>
        more,
        
        /// <remarks/>
        deprecated,
        
        /// <remarks/>
        serviceSpecificReturn,
        
        /// <remarks/>
        abandoned,
        
        /// <remarks/>
        aborted,
        
        /// <remarks/>
        scheduled,
        
        /// <remarks/>
        ok,
        
        /// <remarks/>
        moreDataExpected,
        
        /// <remarks/>
        offlineAction,
        
        /// <remarks/>
        clientIdle,
        
        /// <remarks/>
        serverResouceIssue,
        
        /// <remarks/>
        clientReceivedPartialResponseMessage,
        
        /// <remarks/>
        LDAPResultError,
        
        /// <remarks/>
        throttled,
        
        /// <remarks/>
        successWithConnectorRetryNextChunk,
        
        /// <remarks/>
        successWithConnectorSyncAgain,
        
        /// <remarks/>
        unsupportedControl,
        
        /// <remarks/>
        invalidCredentials,
        
        /// <remarks/>
        noServersAvailable,
        
        /// <remarks/>
        softwareError,
        
        /// <remarks/>
        noSuchDomain,
        
        /// <remarks/>
        noSuchConnector,
        
        /// <remarks/>
        noSuchCICluster,
        
        /// <remarks/>
        ciClusterMismatch,
        
        /// <remarks/>
        alreadyExist,
        
        /// <remarks/>
        authenticationFailed,
        
        /// <remarks/>
        invalid,
        
        /// <remarks/>
        ioError,
        
        /// <remarks/>
        licenseExpired,
        
        /// <remarks/>
        noData,
        
        /// <remarks/>
        noPendingResetPassword,
        
        /// <remarks/>
        noSynchronizer,
        
        /// <remarks/>
        pendingResetPassword,
        
        /// <remarks/>
        tooMany,
        
        /// <remarks/>
        unimplemented,
        
        /// <remarks/>
        versionMismatch,
        
        /// <remarks/>
        invalidWebexAccessToken,
        
        /// <remarks/>
        noSuchIdStore,
        
        /// <remarks/>
        connectorMaxVersionUnsupported,
        
        /// <remarks/>
        connectorUserNotManager,
        
        /// <remarks/>
        connectorDirectoryFilterNotDefined
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    public enum LogLevel {
        
        /// <remarks/>
        DEBUG,
        
        /// <remarks/>
        INFO,
        
        /// <remarks/>
        WARN,
        
        /// <remarks/>
        ERROR
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum ServiceType {
        
        /// <remarks/>
        dirSync,
        
        /// <remarks/>
        connectorPreActivation
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum TwoPCPhases {
        
        /// <remarks/>
        init,
        
        /// <remarks/>
        ready,
        
        /// <remarks/>
        commit,
        
        /// <remarks/>
        abort
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum TaskStatusType {
        
        /// <remarks/>
        InProgress
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum TaskType {
        
        /// <remarks/>
        AuditLog
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum AbandonReason {
        
        /// <remarks/>
        BadCookie
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum ServiceMode {
        
        /// <remarks/>
        ENABLED,
        
        /// <remarks/>
        DISABLED,
        
        /// <remarks/>
        PAUSED
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum ServiceCommand {
        
        /// <remarks/>
        DO_FULL_SYNC,
        
        /// <remarks/>
        DO_INCR_SYNC,
        
        /// <remarks/>
        ENABLE,
        
        /// <remarks/>
        DISABLE,
        
        /// <remarks/>
        PAUSE
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum ConnectorStatus {
        
        /// <remarks/>
        NORMAL,
        
        /// <remarks/>
        MISSED_ONCE,
        
        /// <remarks/>
        MISSED_MULTIPLE_TIMES,
        
        /// <remarks/>
        NEVER_CONNECTED,
        
        /// <remarks/>
        FAIL_AUTHENTICATION
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum EventType {
        
        /// <remarks/>
        LDS_FULL_SYNC,
        
        /// <remarks/>
        LDS_INCR_SYNC
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum IssuerType {
        
        /// <remarks/>
        ADMIN,
        
        /// <remarks/>
        SYSTEM
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    public enum LdapSearchScope {
        
        /// <remarks/>
        Subtree,
        
        /// <remarks/>
        SingleLevel
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    public enum OperationalFlags {
        
        /// <remarks/>
        SyncContainers,
        
        /// <remarks/>
        TestRun,
        
        /// <remarks/>
        NoIncrementalValues,
        
        /// <remarks/>
        OrderByTreeStructure,
        
        /// <remarks/>
        ShowExtendedAttributes,
        
        /// <remarks/>
        SyncObjectSecurity
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    public enum DirSyncPluginReturnCode {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        WholeFailure,
        
        /// <remarks/>
        PartialFailure
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    public enum DirSyncCommand {
        
        /// <remarks/>
        Override,
        
        /// <remarks/>
        Cancel
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    public enum IdentityStoreType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        ActiveDirectory,
        
        /// <remarks/>
        ADDS,
        
        /// <remarks/>
        ADLDS
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0", IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        /// <remarks/>
        from,
        
        /// <remarks/>
        fromExpr
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    public enum PayloadType {
        
        /// <remarks/>
        main,
        
        /// <remarks/>
        plugin
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    public enum CompressionType {
        
        /// <remarks/>
        none,
        
        /// <remarks/>
        gzip,
        
        /// <remarks/>
        deflate
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    public enum DigestType {
        
        /// <remarks/>
        SHA256
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ImportTypes/v1_0")]
    public enum ImportFileType {
        
        /// <remarks/>
        csv
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ImportTypes/v1_0")]
    public enum ImportActionType {
        
        /// <remarks/>
        update
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ImportTypes/v1_0")]
    public enum ImportStatus {
        
        /// <remarks/>
        inProgress
    }
}
