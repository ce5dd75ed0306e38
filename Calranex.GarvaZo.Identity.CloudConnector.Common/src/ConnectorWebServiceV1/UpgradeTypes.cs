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
    public class RequestUpgradeRequestType {
        
        private string productIdField;
        
        private string clientIdField;
        
        private string dotNetFrmField;
        
        private string osPlatformField;
        
        private string osVersionField;
        
        private string versionField;
        
        private byte[] organizationIdField;
        
        private bool manualCheckField;

        public string productId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }

        public string clientId {
            get {
                return this.clientIdField;
            }
            set {
                this.clientIdField = value;
            }
        }

        public string dotNetFrm {
            get {
                return this.dotNetFrmField;
            }
            set {
                this.dotNetFrmField = value;
            }
        }

        public string osPlatform {
            get {
                return this.osPlatformField;
            }
            set {
                this.osPlatformField = value;
            }
        }

        public string osVersion {
            get {
                return this.osVersionField;
            }
            set {
                this.osVersionField = value;
            }
        }

        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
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

        public bool manualCheck {
            get {
                return this.manualCheckField;
            }
            set {
                this.manualCheckField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class RequestUpgradeResponseType {
        
        private ReturnInformationType returnInfoField;
        
        private RequestUpgradeResponseTypeResult resultField;

        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }

        public RequestUpgradeResponseTypeResult result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class RequestUpgradeResponseTypeResult {
        
        private bool upgradableField;
        
        private bool autoUpgradableField;
        
        private string downloadLinkField;
        
        private string approvedUpgradeRequestIdField;
        
        private string upgradableVersionField;

        public bool upgradable {
            get {
                return this.upgradableField;
            }
            set {
                this.upgradableField = value;
            }
        }

        public bool autoUpgradable {
            get {
                return this.autoUpgradableField;
            }
            set {
                this.autoUpgradableField = value;
            }
        }

        public string downloadLink {
            get {
                return this.downloadLinkField;
            }
            set {
                this.downloadLinkField = value;
            }
        }

        public string approvedUpgradeRequestId {
            get {
                return this.approvedUpgradeRequestIdField;
            }
            set {
                this.approvedUpgradeRequestIdField = value;
            }
        }

        public string upgradableVersion {
            get {
                return this.upgradableVersionField;
            }
            set {
                this.upgradableVersionField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class CompleteUpgradeRequestType {
        
        private string approvedUpgradeRequestIdField;
        
        private string productIdField;
        
        private string clientIdField;
        
        private int installCountField;
        
        private bool successfulField;

        public string approvedUpgradeRequestId {
            get {
                return this.approvedUpgradeRequestIdField;
            }
            set {
                this.approvedUpgradeRequestIdField = value;
            }
        }

        public string productId {
            get {
                return this.productIdField;
            }
            set {
                this.productIdField = value;
            }
        }

        public string clientId {
            get {
                return this.clientIdField;
            }
            set {
                this.clientIdField = value;
            }
        }

        public int installCount {
            get {
                return this.installCountField;
            }
            set {
                this.installCountField = value;
            }
        }

        public bool successful {
            get {
                return this.successfulField;
            }
            set {
                this.successfulField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class CompleteUpgradeResponseType {
    }

    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public enum InstallRequirementType {
    }
}
