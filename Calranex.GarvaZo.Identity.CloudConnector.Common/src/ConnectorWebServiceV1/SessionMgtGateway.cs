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
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class OrganizationType {
        
        private string nameField;
        
        private byte[] organizationIdField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
    public class OrganizationResponseType {
        
        private OrganizationType[] organizationsField;
        
        private ReturnInformationType returnInfoField;

        [System.Xml.Serialization.XmlElementAttribute("organizations")]
        public OrganizationType[] organizations {
            get {
                return this.organizationsField;
            }
            set {
                this.organizationsField = value;
            }
        }
        
        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class OrganizationRequestType {
        
        private string sessionIDField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class BindRequestType {
        
        private byte[] organizationIdField;
        
        private SyncDomain domainField;
        
        private bool newBindingField;
        
        private string sessionIDField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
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
        
        public bool newBinding {
            get {
                return this.newBindingField;
            }
            set {
                this.newBindingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DomainResponseType {
        
        private byte[] organizationIdField;
        
        private SyncDomain[] domainsField;
        
        private ReturnInformationType returnInfoField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("domains")]
        public SyncDomain[] domains {
            get {
                return this.domainsField;
            }
            set {
                this.domainsField = value;
            }
        }
        
        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DomainRequestType {
        
        private byte[] organizationIdField;
        
        private string sessionIDField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PollMessage {
        
        private TaskInformationType[] taskInformationField;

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
    public class TaskInformationType {
        
        private System.Xml.XmlElement[] anyField;
        
        private string taskIDField;
        
        private TaskStatusType statusField;
        
        private uint percentCompleteField;
        
        private bool percentCompleteFieldSpecified;
        
        private System.Xml.XmlAttribute[] anyAttrField;

        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement[] Any {
            get {
                return this.anyField;
            }
            set {
                this.anyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string taskID {
            get {
                return this.taskIDField;
            }
            set {
                this.taskIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public TaskStatusType status {
            get {
                return this.statusField;
            }
            set {
                this.statusField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public uint percentComplete {
            get {
                return this.percentCompleteField;
            }
            set {
                this.percentCompleteField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool percentCompleteSpecified {
            get {
                return this.percentCompleteFieldSpecified;
            }
            set {
                this.percentCompleteFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr {
            get {
                return this.anyAttrField;
            }
            set {
                this.anyAttrField = value;
            }
        }
    }
}
