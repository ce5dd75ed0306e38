namespace Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1 {
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConnectorMessageType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceMessageType))]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class MessageType {
        
        private string messageIDField;
        
        private string inResponseToField;
        
        private string taskIDField;

        public string messageID {
            get {
                return this.messageIDField;
            }
            set {
                this.messageIDField = value;
            }
        }

        public string inResponseTo {
            get {
                return this.inResponseToField;
            }
            set {
                this.inResponseToField = value;
            }
        }

        public string taskID {
            get {
                return this.taskIDField;
            }
            set {
                this.taskIDField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ConnectorMessageType : MessageType {
        
        private ReturnInformationWithLocalizableLogsType connectorInformationField;
        
        private object itemField;

        public ReturnInformationWithLocalizableLogsType connectorInformation {
            get {
                return this.connectorInformationField;
            }
            set {
                this.connectorInformationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pollMessage", typeof(PollMessage))]
        [System.Xml.Serialization.XmlElementAttribute("abandonMessage", typeof(AbandonMessage))]
        [System.Xml.Serialization.XmlElementAttribute("dirSyncConnectorMessage", typeof(DirSyncConnectorMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("resultCodeMessage", typeof(ResultCodeMessage))]
        [System.Xml.Serialization.XmlElementAttribute("twoPCMessage", typeof(TwoPCMessage))]
        [System.Xml.Serialization.XmlElementAttribute("logMessages", typeof(LocalizableLogMessages))]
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ServiceMessageType : MessageType {
        
        private ReturnInformationWithLogType serviceInformationField;
        
        private object itemField;

        public ReturnInformationWithLogType serviceInformation {
            get {
                return this.serviceInformationField;
            }
            set {
                this.serviceInformationField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pollInMessage", typeof(PollInMessage))]
        [System.Xml.Serialization.XmlElementAttribute("abandonMessage", typeof(AbandonMessage))]
        [System.Xml.Serialization.XmlElementAttribute("twoPCMessage", typeof(TwoPCMessage))]
        [System.Xml.Serialization.XmlElementAttribute("resetPasswordMessage", typeof(ResetPasswordMessage))]
        [System.Xml.Serialization.XmlElementAttribute("dirSyncServiceMessage", typeof(DirSyncServiceMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("resultCodeMessage", typeof(ResultCodeMessage))]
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
    public class ConnectorMessagesType {
        
        private string sessionIDField;
        
        private ConnectorMessageType[] messagesField;
        
        private ServiceType serviceTypeField;
        
        private bool serviceTypeFieldSpecified;

        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("messages")]
        public ConnectorMessageType[] messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serviceTypeSpecified {
            get {
                return this.serviceTypeFieldSpecified;
            }
            set {
                this.serviceTypeFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ReturnInformationWithLogType {
        
        private ReturnCode codeField;
        
        private string serviceCodeField;
        
        private LogMessage[] messageField;
        
        private DirSyncPluginResultReportType[] pluginResultReportsField;

        public ReturnCode code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="anyURI")]
        public string serviceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("message")]
        public LogMessage[] message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("pluginResultReports")]
        public DirSyncPluginResultReportType[] pluginResultReports {
            get {
                return this.pluginResultReportsField;
            }
            set {
                this.pluginResultReportsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class LogMessage {
        
        private LogLevel levelField;
        
        private string messageField;
        
        private long timeField;
        
        private bool timeFieldSpecified;

        public LogLevel level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }

        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool timeSpecified {
            get {
                return this.timeFieldSpecified;
            }
            set {
                this.timeFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PollInMessage {
        
        private int pollInField;
        
        private bool keepSessionField;
        
        private TaskInformationType[] taskInformationField;

        public int pollIn {
            get {
                return this.pollInField;
            }
            set {
                this.pollInField = value;
            }
        }

        public bool keepSession {
            get {
                return this.keepSessionField;
            }
            set {
                this.keepSessionField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("taskInformation")]
        public TaskInformationType[] taskInformation {
            get {
                return this.taskInformationField;
            }
            set {
                this.taskInformationField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class AbandonMessage {
        
        private AbandonReason reasonField;
        
        private bool reasonFieldSpecified;

        public AbandonReason reason {
            get {
                return this.reasonField;
            }
            set {
                this.reasonField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool reasonSpecified {
            get {
                return this.reasonFieldSpecified;
            }
            set {
                this.reasonFieldSpecified = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ResultCodeMessage {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ResetPasswordMessage {
        
        private string userField;
        
        private byte[] sharedSecretField;

        public string user {
            get {
                return this.userField;
            }
            set {
                this.userField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] sharedSecret {
            get {
                return this.sharedSecretField;
            }
            set {
                this.sharedSecretField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DirSyncServiceMessageType {
        
        private object itemField;

        [System.Xml.Serialization.XmlElementAttribute("runQueryMessage", typeof(RunQueryMessage))]
        [System.Xml.Serialization.XmlElementAttribute("runSynchronizationQueryMessage", typeof(RunSynchronizationQueryMessage))]
        [System.Xml.Serialization.XmlElementAttribute("updateGUIDMessage", typeof(UpdateGUIDMessage))]
        [System.Xml.Serialization.XmlElementAttribute("dryRunResultMessage", typeof(DryRunResultMessage))]
        [System.Xml.Serialization.XmlElementAttribute("dirSyncRejectMessage", typeof(DirSyncRejectMessage))]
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RunSynchronizationQueryMessage))]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class RunQueryMessage {
        
        private string[] attributeField;
        
        private string[][] pairedAttrsField;
        
        private string baseField;
        
        private string filterField;
        
        private LdapSearchScope scopeField;
        
        private uint numBytesPerFragmentField;
        
        private uint reportProgressInField;
        
        private uint versionField;
        
        private string digestAlgorithmField;

        [System.Xml.Serialization.XmlElementAttribute("attribute")]
        public string[] attribute {
            get {
                return this.attributeField;
            }
            set {
                this.attributeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("attrs", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("attr", IsNullable=false, NestingLevel=1)]
        public string[][] pairedAttrs {
            get {
                return this.pairedAttrsField;
            }
            set {
                this.pairedAttrsField = value;
            }
        }

        public string @base {
            get {
                return this.baseField;
            }
            set {
                this.baseField = value;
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

        public LdapSearchScope scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }

        public uint numBytesPerFragment {
            get {
                return this.numBytesPerFragmentField;
            }
            set {
                this.numBytesPerFragmentField = value;
            }
        }

        public uint reportProgressIn {
            get {
                return this.reportProgressInField;
            }
            set {
                this.reportProgressInField = value;
            }
        }

        public uint version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }

        public string digestAlgorithm {
            get {
                return this.digestAlgorithmField;
            }
            set {
                this.digestAlgorithmField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class RunSynchronizationQueryMessage : RunQueryMessage {
        
        private byte[] cookieField;
        
        private uint deleteThresholdField;
        
        private bool deleteThresholdFieldSpecified;
        
        private string[] syncBasesField;
        
        private string lastHostField;
        
        private OperationalFlags[] flagField;
        
        private Host[] preferredHostField;
        
        private string domainNameField;
        
        private PluginConfiguration[] pluginConfigurationsField;
        
        private SyncDomain domainField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] cookie {
            get {
                return this.cookieField;
            }
            set {
                this.cookieField = value;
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

        [System.Xml.Serialization.XmlElementAttribute("syncBases")]
        public string[] syncBases {
            get {
                return this.syncBasesField;
            }
            set {
                this.syncBasesField = value;
            }
        }

        public string lastHost {
            get {
                return this.lastHostField;
            }
            set {
                this.lastHostField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("flag")]
        public OperationalFlags[] flag {
            get {
                return this.flagField;
            }
            set {
                this.flagField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("preferredHost")]
        public Host[] preferredHost {
            get {
                return this.preferredHostField;
            }
            set {
                this.preferredHostField = value;
            }
        }

        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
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

        public SyncDomain domain {
            get {
                return this.domainField;
            }
            set {
                this.domainField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class UpdateGUIDMessage {
        
        private string domainNameField;
        
        private byte[][] guidField;

        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("guid", DataType="base64Binary")]
        public byte[][] guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DirSyncRejectMessage {
        
        private string domainNameField;
        
        private byte[] cookieField;
        
        private byte[][] guidField;

        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] cookie {
            get {
                return this.cookieField;
            }
            set {
                this.cookieField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("guid", DataType="base64Binary")]
        public byte[][] guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DirSyncPluginResultReportType {
        
        private string nameField;
        
        private DirSyncPluginReturnCode codeField;
        
        private byte[][] guidsField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public DirSyncPluginReturnCode code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("guids", DataType="base64Binary")]
        public byte[][] guids {
            get {
                return this.guidsField;
            }
            set {
                this.guidsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PermissionDeniedFault : ServiceFault {
    }
}
