namespace Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1 {
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ServiceCommandRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private object itemField;

        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
            }
        }

        public ServiceType serviceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("serviceCommand", typeof(ServiceCommand))]
        [System.Xml.Serialization.XmlElementAttribute("dirSyncCommand", typeof(DirSyncCommand))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ServiceInformationRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;

        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
            }
        }

        public ServiceType serviceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ServiceInformationResponseType {
        
        private ReturnInformationType returnInfoField;
        
        private ServiceInformationType serviceInfoField;

        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }

        public ServiceInformationType serviceInfo {
            get {
                return this.serviceInfoField;
            }
            set {
                this.serviceInfoField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ServiceInformationType {
        
        private ServiceMode serviceModeField;
        
        private ConnectorStatusType[] connectorStatusField;
        
        private EventInformationType[] eventInformationField;
        
        private NextSchedule[] nextEventField;
        
        private ServiceInformationTypeStatistics statisticsField;

        public ServiceMode serviceMode {
            get {
                return this.serviceModeField;
            }
            set {
                this.serviceModeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("connectorStatus")]
        public ConnectorStatusType[] connectorStatus {
            get {
                return this.connectorStatusField;
            }
            set {
                this.connectorStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("eventInformation")]
        public EventInformationType[] eventInformation {
            get {
                return this.eventInformationField;
            }
            set {
                this.eventInformationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("nextEvent")]
        public NextSchedule[] nextEvent {
            get {
                return this.nextEventField;
            }
            set {
                this.nextEventField = value;
            }
        }

        public ServiceInformationTypeStatistics statistics {
            get {
                return this.statisticsField;
            }
            set {
                this.statisticsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ServiceInformationTypeStatistics {
        
        private object[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("dirSyncDomainStatistics", typeof(DirSyncDomainStatistics))]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ConnectorStatusType {
        
        private ConnectorType connectorField;
        
        private long lastConnectionTimeField;
        
        private bool lastConnectionTimeFieldSpecified;
        
        private string appVersionField;
        
        private ConnectorStatus statusField;

        public ConnectorType connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
            }
        }

        public long lastConnectionTime {
            get {
                return this.lastConnectionTimeField;
            }
            set {
                this.lastConnectionTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool lastConnectionTimeSpecified {
            get {
                return this.lastConnectionTimeFieldSpecified;
            }
            set {
                this.lastConnectionTimeFieldSpecified = value;
            }
        }

        public string appVersion {
            get {
                return this.appVersionField;
            }
            set {
                this.appVersionField = value;
            }
        }

        public ConnectorStatus status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class EventInformationType {
        
        private EventType typeField;
        
        private long startTimeField;
        
        private long endTimeField;
        
        private bool endTimeFieldSpecified;
        
        private ConnectorType connectorField;
        
        private EventStateType eventStateField;
        
        private Issuer issuerField;
        
        private ReturnInformationType resultField;
        
        private object itemField;

        public EventType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        public long startTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }

        public long endTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endTimeSpecified {
            get {
                return this.endTimeFieldSpecified;
            }
            set {
                this.endTimeFieldSpecified = value;
            }
        }

        public ConnectorType connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
            }
        }

        public EventStateType eventState {
            get {
                return this.eventStateField;
            }
            set {
                this.eventStateField = value;
            }
        }

        public Issuer issuer {
            get {
                return this.issuerField;
            }
            set {
                this.issuerField = value;
            }
        }

        public ReturnInformationType result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dirSyncEventInformation", typeof(DirSyncEventInformationType))]
        public object Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DirSyncEventInformationType {
        
        private bool deleteThresholdOverrideRequestedField;
        
        private bool deleteThresholdOverrideRequestedFieldSpecified;
        
        private long numToBeDeletedField;
        
        private bool numToBeDeletedFieldSpecified;

        public bool deleteThresholdOverrideRequested {
            get {
                return this.deleteThresholdOverrideRequestedField;
            }
            set {
                this.deleteThresholdOverrideRequestedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deleteThresholdOverrideRequestedSpecified {
            get {
                return this.deleteThresholdOverrideRequestedFieldSpecified;
            }
            set {
                this.deleteThresholdOverrideRequestedFieldSpecified = value;
            }
        }

        public long numToBeDeleted {
            get {
                return this.numToBeDeletedField;
            }
            set {
                this.numToBeDeletedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numToBeDeletedSpecified {
            get {
                return this.numToBeDeletedFieldSpecified;
            }
            set {
                this.numToBeDeletedFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class EventStateType {
        
        private string phaseField;
        
        private int mainUploadProgressField;
        
        private int mainProcessProgressField;
        
        private int pluginUploadProgressField;
        
        private int pluginProcessProgressField;

        public string phase {
            get {
                return this.phaseField;
            }
            set {
                this.phaseField = value;
            }
        }

        public int mainUploadProgress {
            get {
                return this.mainUploadProgressField;
            }
            set {
                this.mainUploadProgressField = value;
            }
        }

        public int mainProcessProgress {
            get {
                return this.mainProcessProgressField;
            }
            set {
                this.mainProcessProgressField = value;
            }
        }

        public int pluginUploadProgress {
            get {
                return this.pluginUploadProgressField;
            }
            set {
                this.pluginUploadProgressField = value;
            }
        }

        public int pluginProcessProgress {
            get {
                return this.pluginProcessProgressField;
            }
            set {
                this.pluginProcessProgressField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Issuer {
        
        private IssuerType issuerTypeField;
        
        private string issuerIdField;

        public IssuerType issuerType {
            get {
                return this.issuerTypeField;
            }
            set {
                this.issuerTypeField = value;
            }
        }

        public string issuerId {
            get {
                return this.issuerIdField;
            }
            set {
                this.issuerIdField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class NextSchedule {
        
        private EventType typeField;
        
        private long timeField;
        
        private Issuer issuerField;

        public EventType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        public long time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }

        public Issuer issuer {
            get {
                return this.issuerField;
            }
            set {
                this.issuerField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DirSyncDomainStatistics {
        
        private string domainNameField;
        
        private ObjectCount[] objectCountField;

        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("objectCount")]
        public ObjectCount[] objectCount {
            get {
                return this.objectCountField;
            }
            set {
                this.objectCountField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ObjectCount {
        
        private string objectTypeField;
        
        private uint countField;

        public string objectType {
            get {
                return this.objectTypeField;
            }
            set {
                this.objectTypeField = value;
            }
        }

        public uint count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class LogMessagesRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private int numOfMessagesField;
        
        private bool numOfMessagesFieldSpecified;

        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
            }
        }

        public ServiceType serviceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }

        public int numOfMessages {
            get {
                return this.numOfMessagesField;
            }
            set {
                this.numOfMessagesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool numOfMessagesSpecified {
            get {
                return this.numOfMessagesFieldSpecified;
            }
            set {
                this.numOfMessagesFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class LogMessagesResponseType {
        
        private ReturnInformationType returnInfoField;
        
        private LogMessage[] messagesField;

        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("messages")]
        public LogMessage[] messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ConnectorLogMessagesRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private LogMessage[] messagesField;

        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
            }
        }

        public ServiceType serviceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("messages")]
        public LogMessage[] messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class NotificationRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class NotificationConfigurationRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class NotificationConfigurationResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class UpdateNotificationConfigurationRequestType {
    }
}
