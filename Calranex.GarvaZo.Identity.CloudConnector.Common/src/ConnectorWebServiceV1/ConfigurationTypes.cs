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
    public class ConfigurationRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private string exprProviderField;
        
        private int exprVersionField;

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

        public string exprProvider {
            get {
                return this.exprProviderField;
            }
            set {
                this.exprProviderField = value;
            }
        }

        public int exprVersion {
            get {
                return this.exprVersionField;
            }
            set {
                this.exprVersionField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ConfigurationResponseType {
        
        private ReturnInformationType returnInfoField;
        
        private ConfigurationType configurationField;

        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }

        public ConfigurationType configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class UpdateConfigurationRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private ConfigurationType configurationField;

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

        public ConfigurationType configuration {
            get {
                return this.configurationField;
            }
            set {
                this.configurationField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ConfigurationType {
        
        private byte[] organizationIdField;
        
        private string organizationNameField;
        
        private string configurationVersionField;
        
        private ServiceMode serviceModeField;
        
        private bool fullSyncEnabledField;
        
        private string fullSyncCronScheduleField;
        
        private uint incrementalSyncIntervalField;
        
        private uint incrementalSyncReportPerTimesField;
        
        private uint failoverIntervalField;
        
        private LogLevel logLevelField;
        
        private LogLevel logLevelToCloudField;
        
        private bool logLevelToCloudFieldSpecified;
        
        private bool logLevelToCloudEnabledField;
        
        private int attrExprMetaVersionField;
        
        private ConnectorConfigurationType[] connectorField;
        
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
            }
        }

        public string organizationName {
            get {
                return this.organizationNameField;
            }
            set {
                this.organizationNameField = value;
            }
        }

        public string configurationVersion {
            get {
                return this.configurationVersionField;
            }
            set {
                this.configurationVersionField = value;
            }
        }

        public ServiceMode serviceMode {
            get {
                return this.serviceModeField;
            }
            set {
                this.serviceModeField = value;
            }
        }

        public bool fullSyncEnabled {
            get {
                return this.fullSyncEnabledField;
            }
            set {
                this.fullSyncEnabledField = value;
            }
        }

        public string fullSyncCronSchedule {
            get {
                return this.fullSyncCronScheduleField;
            }
            set {
                this.fullSyncCronScheduleField = value;
            }
        }

        public uint incrementalSyncInterval {
            get {
                return this.incrementalSyncIntervalField;
            }
            set {
                this.incrementalSyncIntervalField = value;
            }
        }

        public uint incrementalSyncReportPerTimes {
            get {
                return this.incrementalSyncReportPerTimesField;
            }
            set {
                this.incrementalSyncReportPerTimesField = value;
            }
        }

        public uint failoverInterval {
            get {
                return this.failoverIntervalField;
            }
            set {
                this.failoverIntervalField = value;
            }
        }

        public LogLevel logLevel {
            get {
                return this.logLevelField;
            }
            set {
                this.logLevelField = value;
            }
        }

        public LogLevel logLevelToCloud {
            get {
                return this.logLevelToCloudField;
            }
            set {
                this.logLevelToCloudField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool logLevelToCloudSpecified {
            get {
                return this.logLevelToCloudFieldSpecified;
            }
            set {
                this.logLevelToCloudFieldSpecified = value;
            }
        }

        public bool logLevelToCloudEnabled {
            get {
                return this.logLevelToCloudEnabledField;
            }
            set {
                this.logLevelToCloudEnabledField = value;
            }
        }

        public int attrExprMetaVersion {
            get {
                return this.attrExprMetaVersionField;
            }
            set {
                this.attrExprMetaVersionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("connector")]
        public ConnectorConfigurationType[] connector {
            get {
                return this.connectorField;
            }
            set {
                this.connectorField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dirSyncConfiguration", typeof(DirSyncConfiguration))]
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
    public class DirSyncConfiguration {
        
        private SyncDomain[] domainField;
        
        private DirSyncConnectorConfiguration[] dirSyncConnectorConfigurationField;
        
        private PluginConfiguration[] pluginConfigurationsField;
        
        private AttributeMapping[] attributeMappingField;
        
        private bool deleteEnabledField;
        
        private uint deleteThresholdField;
        
        private bool deleteThresholdFieldSpecified;
        
        private NotificationReceiversConfig notificationReceiversConfigField;

        [System.Xml.Serialization.XmlElementAttribute("domain")]
        public SyncDomain[] domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("dirSyncConnectorConfiguration")]
        public DirSyncConnectorConfiguration[] dirSyncConnectorConfiguration {
            get {
                return this.dirSyncConnectorConfigurationField;
            }
            set {
                this.dirSyncConnectorConfigurationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pluginConfigurations")]
        public PluginConfiguration[] pluginConfigurations {
            get {
                return this.pluginConfigurationsField;
            }
            set {
                this.pluginConfigurationsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("attributeMapping")]
        public AttributeMapping[] attributeMapping {
            get {
                return this.attributeMappingField;
            }
            set {
                this.attributeMappingField = value;
            }
        }

        public bool deleteEnabled {
            get {
                return this.deleteEnabledField;
            }
            set {
                this.deleteEnabledField = value;
            }
        }

        public uint deleteThreshold {
            get {
                return this.deleteThresholdField;
            }
            set {
                this.deleteThresholdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deleteThresholdSpecified {
            get {
                return this.deleteThresholdFieldSpecified;
            }
            set {
                this.deleteThresholdFieldSpecified = value;
            }
        }

        public NotificationReceiversConfig notificationReceiversConfig {
            get {
                return this.notificationReceiversConfigField;
            }
            set {
                this.notificationReceiversConfigField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DirSyncConnectorConfiguration {
        
        private byte[] connectorIdField;
        
        private Host[] hostField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] connectorId {
            get {
                return this.connectorIdField;
            }
            set {
                this.connectorIdField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("host")]
        public Host[] host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Host {
        
        private string hostField;
        
        private ushort portField;
        
        private uint priorityField;

        public string host {
            get {
                return this.hostField;
            }
            set {
                this.hostField = value;
            }
        }

        public ushort port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }

        public uint priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SyncDomain {
        
        private string domainNameField;
        
        private string ldsHostField;
        
        private IdentityStoreType identityStoreTypeField;
        
        private bool identityStoreTypeFieldSpecified;
        
        private int ldsPortField;
        
        private bool ldsPortFieldSpecified;
        
        private int priorityField;
        
        private DomainSyncPolicy domainSyncPolicyField;

        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }

        public string ldsHost {
            get {
                return this.ldsHostField;
            }
            set {
                this.ldsHostField = value;
            }
        }

        public IdentityStoreType identityStoreType {
            get {
                return this.identityStoreTypeField;
            }
            set {
                this.identityStoreTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool identityStoreTypeSpecified {
            get {
                return this.identityStoreTypeFieldSpecified;
            }
            set {
                this.identityStoreTypeFieldSpecified = value;
            }
        }

        public int ldsPort {
            get {
                return this.ldsPortField;
            }
            set {
                this.ldsPortField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ldsPortSpecified {
            get {
                return this.ldsPortFieldSpecified;
            }
            set {
                this.ldsPortFieldSpecified = value;
            }
        }

        public int priority {
            get {
                return this.priorityField;
            }
            set {
                this.priorityField = value;
            }
        }

        public DomainSyncPolicy domainSyncPolicy {
            get {
                return this.domainSyncPolicyField;
            }
            set {
                this.domainSyncPolicyField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DomainSyncPolicy {
        
        private string[] baseField;
        
        private ObjectSelectionCriteria[] objectSelectionCriteriaField;
        
        private RoomIdentifier roomIdentifierField;

        [System.Xml.Serialization.XmlElementAttribute("base")]
        public string[] @base {
            get {
                return this.baseField;
            }
            set {
                this.baseField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("objectSelectionCriteria")]
        public ObjectSelectionCriteria[] objectSelectionCriteria {
            get {
                return this.objectSelectionCriteriaField;
            }
            set {
                this.objectSelectionCriteriaField = value;
            }
        }

        public RoomIdentifier roomIdentifier {
            get {
                return this.roomIdentifierField;
            }
            set {
                this.roomIdentifierField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ObjectSelectionCriteria {
        
        private string objectTypeField;
        
        private string filterField;
        
        private bool enabledField;

        public string objectType {
            get {
                return this.objectTypeField;
            }
            set {
                this.objectTypeField = value;
            }
        }

        public string filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }

        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class RoomIdentifier {
        
        private bool enabledField;

        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PluginConfiguration {
        
        private string idField;
        
        private PluginConfigurationItem[] configurationsField;

        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("configurations")]
        public PluginConfigurationItem[] configurations {
            get {
                return this.configurationsField;
            }
            set {
                this.configurationsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PluginConfigurationItem {
        
        private string keyField;
        
        private string valueField;

        public string key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }

        public string value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class AttributeMapping {
        
        private string typeField;
        
        private Mapping[] mappingField;

        public string type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("mapping")]
        public Mapping[] mapping {
            get {
                return this.mappingField;
            }
            set {
                this.mappingField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class Mapping {
        
        private string itemField;
        
        private ItemChoiceType itemElementNameField;
        
        private string toField;
        
        private bool requiredField;
        
        private string[] optionsField;

        [System.Xml.Serialization.XmlElementAttribute("from", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("fromExpr", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName {
            get {
                return this.itemElementNameField;
            }
            set {
                this.itemElementNameField = value;
            }
        }

        public string to {
            get {
                return this.toField;
            }
            set {
                this.toField = value;
            }
        }

        public bool required {
            get {
                return this.requiredField;
            }
            set {
                this.requiredField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("options")]
        public string[] options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class NotificationReceiversConfig {
        
        private bool enabledField;
        
        private string[] notificationReceiversField;

        public bool enabled {
            get {
                return this.enabledField;
            }
            set {
                this.enabledField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("notificationReceivers")]
        public string[] notificationReceivers {
            get {
                return this.notificationReceiversField;
            }
            set {
                this.notificationReceiversField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SyncControl {
        
        private bool deleteIsolatedField;
        
        private bool verifyEmailField;
        
        private bool toggleSyncRoomField;

        public bool deleteIsolated {
            get {
                return this.deleteIsolatedField;
            }
            set {
                this.deleteIsolatedField = value;
            }
        }

        public bool verifyEmail {
            get {
                return this.verifyEmailField;
            }
            set {
                this.verifyEmailField = value;
            }
        }

        public bool toggleSyncRoom {
            get {
                return this.toggleSyncRoomField;
            }
            set {
                this.toggleSyncRoomField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SyncControlRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;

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
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SyncControlResponseType {
        
        private ReturnInformationType returnInfoField;
        
        private SyncControl syncControlField;

        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }

        public SyncControl syncControl {
            get {
                return this.syncControlField;
            }
            set {
                this.syncControlField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class updateSyncControlRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private SyncControl syncControlField;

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

        public SyncControl syncControl {
            get {
                return this.syncControlField;
            }
            set {
                this.syncControlField = value;
            }
        }
    }
}
