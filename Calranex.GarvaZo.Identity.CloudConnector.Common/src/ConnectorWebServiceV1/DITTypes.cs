namespace Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1 {
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DITType {
        
        private byte[] originsField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] origins {
            get {
                return this.originsField;
            }
            set {
                this.originsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DITConfigType {
        
        private string ditCheckSumTypeField;
        
        private string ditCompressionTypeField;
        
        private string ditLastSyncTimeField;
        
        private string ditLastHostField;
        
        private int forceDitFullSyncField;
        
        private int ditSyncIntervalField;
        
        private byte[] ditStartCookieField;

        public string ditCheckSumType {
            get {
                return this.ditCheckSumTypeField;
            }
            set {
                this.ditCheckSumTypeField = value;
            }
        }

        public string ditCompressionType {
            get {
                return this.ditCompressionTypeField;
            }
            set {
                this.ditCompressionTypeField = value;
            }
        }

        public string ditLastSyncTime {
            get {
                return this.ditLastSyncTimeField;
            }
            set {
                this.ditLastSyncTimeField = value;
            }
        }

        public string ditLastHost {
            get {
                return this.ditLastHostField;
            }
            set {
                this.ditLastHostField = value;
            }
        }

        public int forceDitFullSync {
            get {
                return this.forceDitFullSyncField;
            }
            set {
                this.forceDitFullSyncField = value;
            }
        }

        public int ditSyncInterval {
            get {
                return this.ditSyncIntervalField;
            }
            set {
                this.ditSyncIntervalField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] ditStartCookie {
            get {
                return this.ditStartCookieField;
            }
            set {
                this.ditStartCookieField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class UpdateDITRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private string domainNameField;
        
        private DITType ditField;
        
        private DITConfigType ditConfigField;
        
        private string ditCheckSumField;
        
        private string syncIdField;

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

        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }

        public DITType dit {
            get {
                return this.ditField;
            }
            set {
                this.ditField = value;
            }
        }

        public DITConfigType ditConfig {
            get {
                return this.ditConfigField;
            }
            set {
                this.ditConfigField = value;
            }
        }

        public string ditCheckSum {
            get {
                return this.ditCheckSumField;
            }
            set {
                this.ditCheckSumField = value;
            }
        }

        public string syncId {
            get {
                return this.syncIdField;
            }
            set {
                this.syncIdField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DITConfigRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private string domainNameField;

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

        public string domainName {
            get {
                return this.domainNameField;
            }
            set {
                this.domainNameField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DITConfigResponseType {
        
        private DITConfigType ditConfigField;

        public DITConfigType ditConfig {
            get {
                return this.ditConfigField;
            }
            set {
                this.ditConfigField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DITRequestType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DITResponseType {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class UpdateDITConfigRequestType {
    }
}
