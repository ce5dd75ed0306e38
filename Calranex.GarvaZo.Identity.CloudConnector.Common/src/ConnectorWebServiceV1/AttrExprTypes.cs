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
    public class VerifyAttrExprRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private string exprProviderField;
        
        private int exprVersionField;
        
        private string exprField;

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

        public string expr {
            get {
                return this.exprField;
            }
            set {
                this.exprField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class VerifyAttrExprResponseType {
        
        private ReturnInformationType returnInfoField;
        
        private VerifyAttrExprResponseTypeResult resultField;

        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }

        public VerifyAttrExprResponseTypeResult result {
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
    public class VerifyAttrExprResponseTypeResult {
        
        private bool validField;
        
        private string[] reasonsField;
        
        private string[] attrField;

        public bool valid {
            get {
                return this.validField;
            }
            set {
                this.validField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("reasons")]
        public string[] reasons {
            get {
                return this.reasonsField;
            }
            set {
                this.reasonsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("attr")]
        public string[] attr {
            get {
                return this.attrField;
            }
            set {
                this.attrField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SamplingAttrExprRequestType {
        
        private string sessionIDField;
        
        private byte[] organizationIdField;
        
        private ServiceType serviceTypeField;
        
        private string exprProviderField;
        
        private int exprVersionField;
        
        private string exprField;
        
        private SamplingAttrExprRequestTypeEntry[] entriesField;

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

        public string expr {
            get {
                return this.exprField;
            }
            set {
                this.exprField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("entries")]
        public SamplingAttrExprRequestTypeEntry[] entries {
            get {
                return this.entriesField;
            }
            set {
                this.entriesField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SamplingAttrExprRequestTypeEntry {
        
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class SamplingAttrExprResponseType {
        
        private ReturnInformationType returnInfoField;
        
        private SamplingAttrExprResponseTypeResult resultField;

        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }

        public SamplingAttrExprResponseTypeResult result {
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
    public class SamplingAttrExprResponseTypeResult {
        
        private bool validField;
        
        private string evalValueField;
        
        private string[] reasonsField;

        public bool valid {
            get {
                return this.validField;
            }
            set {
                this.validField = value;
            }
        }

        public string evalValue {
            get {
                return this.evalValueField;
            }
            set {
                this.evalValueField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("reasons")]
        public string[] reasons {
            get {
                return this.reasonsField;
            }
            set {
                this.reasonsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetAttrExprMetaRequestType {
        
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
    public class GetAttrExprMetaResponseType {
        
        private ReturnInformationType returnInfoField;
        
        private GetAttrExprMetaResponseTypeOP[] opsField;
        
        private GetAttrExprMetaResponseTypeFunc[] funcsField;

        public ReturnInformationType returnInfo {
            get {
                return this.returnInfoField;
            }
            set {
                this.returnInfoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ops")]
        public GetAttrExprMetaResponseTypeOP[] ops {
            get {
                return this.opsField;
            }
            set {
                this.opsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("funcs")]
        public GetAttrExprMetaResponseTypeFunc[] funcs {
            get {
                return this.funcsField;
            }
            set {
                this.funcsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetAttrExprMetaResponseTypeOP {
        
        private string nameField;
        
        private string descField;
        
        private int levelField;
        
        private string[] samplesField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string desc {
            get {
                return this.descField;
            }
            set {
                this.descField = value;
            }
        }

        public int level {
            get {
                return this.levelField;
            }
            set {
                this.levelField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("samples")]
        public string[] samples {
            get {
                return this.samplesField;
            }
            set {
                this.samplesField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetAttrExprMetaResponseTypeFunc {
        
        private string nameField;
        
        private string descField;
        
        private string[] samplesField;
        
        private GetAttrExprMetaResponseTypeFuncArg[] argsField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string desc {
            get {
                return this.descField;
            }
            set {
                this.descField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("samples")]
        public string[] samples {
            get {
                return this.samplesField;
            }
            set {
                this.samplesField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("args")]
        public GetAttrExprMetaResponseTypeFuncArg[] args {
            get {
                return this.argsField;
            }
            set {
                this.argsField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://identity.garvazo.calranex.com/ConnectorService/ServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetAttrExprMetaResponseTypeFuncArg {
        
        private string nameField;
        
        private string descField;

        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }

        public string desc {
            get {
                return this.descField;
            }
            set {
                this.descField = value;
            }
        }
    }
}
