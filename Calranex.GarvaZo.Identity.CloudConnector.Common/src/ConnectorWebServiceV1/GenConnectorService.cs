namespace Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1
{
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public class LoginRequestType
    {
        private string userField;
        
        private byte[] secretField;
        
        private string localeField;
        
        private string versionField;
        
        private byte[] guidField;

        private byte[] organizationIdField;

        private string authzIdField;

        private string tokenField;

        private string codeField;

        private string oauthTokenField;

        public string user
        {
            get
            {
                return this.userField;
            }
            set
            {
                this.userField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] secret
        {
            get
            {
                return this.secretField;
            }
            set
            {
                this.secretField = value;
            }
        }
        
        public string locale
        {
            get
            {
                return this.localeField;
            }
            set
            {
                this.localeField = value;
            }
        }
        
        public string version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] guid
        {
            get
            {
                return this.guidField;
            }
            set
            {
                this.guidField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] organizationId
        {
            get
            {
                return this.organizationIdField;
            }
            set
            {
                this.organizationIdField = value;
            }
        }

        public string authzId
        {
            get { return this.authzIdField; }
            set { this.authzIdField = value; }
        }

        public string token
        {
            get { return this.tokenField; }
            set { this.tokenField = value; }
        }

        public string code
        {
            get { return this.codeField; }
            set { this.codeField = value; }
        }

        public string oauthToken
        {
            get { return this.oauthTokenField; }
            set { this.oauthTokenField = value; }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    public class SSOInformationResponseType {
        
        private bool federatedSSOField;
        
        private string cookieNameField;
        
        private string ssoURLField;
        
        private string sloURLField;

        private string globalSsoURLPathField;

        private string scimURLPathField;

        private string oauthCodeAuthorizeURLPathField;

        private string oauthCodeAuthorizeURLPathWithOrgField;

        private ReturnInformationType returnInfoField;

        private string syncServiceURLField;

        public bool federatedSSO {
            get {
                return this.federatedSSOField;
            }
            set {
                this.federatedSSOField = value;
            }
        }
        
        public string cookieName {
            get {
                return this.cookieNameField;
            }
            set {
                this.cookieNameField = value;
            }
        }
        
        public string ssoURL {
            get {
                return this.ssoURLField;
            }
            set {
                this.ssoURLField = value;
            }
        }
        
        public string sloURL {
            get {
                return this.sloURLField;
            }
            set {
                this.sloURLField = value;
            }
        }

        public string globalSsoURLPath {
            get {
                return this.globalSsoURLPathField;
            }
            set {
                this.globalSsoURLPathField = value;
            }
        }
        
        public string scimURLPath {
            get {
                return this.scimURLPathField;
            }
            set {
                this.scimURLPathField = value;
            }
        }

        public string oauthCodeAuthorizeURLPath
        {
            get
            {
                return this.oauthCodeAuthorizeURLPathField;
            }
            set
            {
                this.oauthCodeAuthorizeURLPathField = value;
            }
        }

        public string oauthCodeAuthorizeURLPathWithOrg
        {
            get
            {
                return this.oauthCodeAuthorizeURLPathWithOrgField;
            }
            set
            {
                this.oauthCodeAuthorizeURLPathWithOrgField = value;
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

        public string syncServiceURL
        {
            get
            {
                return this.syncServiceURLField;
            }
            set
            {
                this.syncServiceURLField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoSuchOrganizationFault))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ServiceFault))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoSuchDomainFault))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DITReturnInformationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SessionExpiredFault))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PermissionDeniedFault))]
    public class ReturnInformationType {
        
        private ReturnCode codeField;
        
        private string serviceCodeField;
        
        private string messageField;
        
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
        
        public string message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://identity.garvazo.calranex.com/ConnectorService/DITTypes/v1_0")]
    public class DITReturnInformationType : ReturnInformationType
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoSuchDomainFault))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NoSuchOrganizationFault))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SessionExpiredFault))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PermissionDeniedFault))]
    public class ServiceFault : ReturnInformationType
    {
        
        private System.Xml.XmlElement itemField;
        
        private System.Xml.XmlAttribute[] anyAttrField;
        
        [System.Xml.Serialization.XmlAnyElementAttribute()]
        public System.Xml.XmlElement Item
        {
            get
            {
                return this.itemField;
            }
            set
            {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlAnyAttributeAttribute()]
        public System.Xml.XmlAttribute[] AnyAttr
        {
            get
            {
                return this.anyAttrField;
            }
            set
            {
                this.anyAttrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    public class NoSuchOrganizationFault : ServiceFault {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    public class NoSuchDomainFault : ServiceFault
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    public class SessionExpiredFault : ServiceFault
    {
    }
}
