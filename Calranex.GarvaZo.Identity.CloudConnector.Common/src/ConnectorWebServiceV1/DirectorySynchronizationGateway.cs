namespace Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1 {
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class LdapSearchTimeoutMessage {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DirSyncConnectorMessageType {
        
        private object itemField;
        
        [System.Xml.Serialization.XmlElementAttribute("connectorDryRunMessage", typeof(ConnectorInitiatedDryRunMessage))]
        [System.Xml.Serialization.XmlElementAttribute("ldapSearchTimeoutMessage", typeof(LdapSearchTimeoutMessage))]
        [System.Xml.Serialization.XmlElementAttribute("queryResponseMessage", typeof(QueryResponseMessage))]
        [System.Xml.Serialization.XmlElementAttribute("deleteThresholdExceededMessage", typeof(DeleteThresholdExceededMessage))]
        [System.Xml.Serialization.XmlElementAttribute("importMessage", typeof(ImportMessageType))]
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
    public class DeleteThresholdExceededMessage {
        
        private uint totalDeleteField;
        
        public uint totalDelete {
            get {
                return this.totalDeleteField;
            }
            set {
                this.totalDeleteField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ConnectorInitiatedDryRunMessage {
        
        private byte[] organizationIdField;
        
        private string domainNameField;
        
        private DomainSyncPolicy domainSyncPolicyField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] organizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResponseMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportMessageType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DryRunResultMessage))]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PayloadMessage {
        
        private uint versionField;
        
        private uint packageNoField;
        
        private byte[] payloadField;
        
        private PayloadMessageDigest digestField;
        
        private PayloadMessageCompression compressionField;
        
        private uint totalPayloadSizeField;
        
        private bool totalPayloadSizeFieldSpecified;

        public PayloadMessage() {
            this.versionField = ((uint)(1));
            this.packageNoField = ((uint)(0));
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "1")]
        public uint version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(typeof(uint), "0")]
        public uint packageNo {
            get {
                return this.packageNoField;
            }
            set {
                this.packageNoField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] payload {
            get {
                return this.payloadField;
            }
            set {
                this.payloadField = value;
            }
        }
        
        public PayloadMessageDigest digest {
            get {
                return this.digestField;
            }
            set {
                this.digestField = value;
            }
        }
        
        public PayloadMessageCompression compression {
            get {
                return this.compressionField;
            }
            set {
                this.compressionField = value;
            }
        }
        
        public uint totalPayloadSize {
            get {
                return this.totalPayloadSizeField;
            }
            set {
                this.totalPayloadSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool totalPayloadSizeSpecified {
            get {
                return this.totalPayloadSizeFieldSpecified;
            }
            set {
                this.totalPayloadSizeFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ImportTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class ImportMessageType : PayloadMessage {
        
        private ImportFileType importFileTypeField;
        
        private bool importFileTypeFieldSpecified;
        
        private ImportActionType importActionTypeField;
        
        private bool importActionTypeFieldSpecified;
        
        private bool dryRunField;
        
        private bool dryRunFieldSpecified;

        public ImportFileType importFileType {
            get {
                return this.importFileTypeField;
            }
            set {
                this.importFileTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool importFileTypeSpecified {
            get {
                return this.importFileTypeFieldSpecified;
            }
            set {
                this.importFileTypeFieldSpecified = value;
            }
        }
        
        public ImportActionType importActionType {
            get {
                return this.importActionTypeField;
            }
            set {
                this.importActionTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool importActionTypeSpecified {
            get {
                return this.importActionTypeFieldSpecified;
            }
            set {
                this.importActionTypeFieldSpecified = value;
            }
        }
        
        public bool dryRun {
            get {
                return this.dryRunField;
            }
            set {
                this.dryRunField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool dryRunSpecified {
            get {
                return this.dryRunFieldSpecified;
            }
            set {
                this.dryRunFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PayloadMessageDigest {
        
        private byte[] digestValueField;
        
        private DigestType algorithmField;
        
        private bool algorithmFieldSpecified;
        
        private string digestAlgorithmField;
        
        private byte[] keyField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] digestValue {
            get {
                return this.digestValueField;
            }
            set {
                this.digestValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DigestType algorithm {
            get {
                return this.algorithmField;
            }
            set {
                this.algorithmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool algorithmSpecified {
            get {
                return this.algorithmFieldSpecified;
            }
            set {
                this.algorithmFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string digestAlgorithm {
            get {
                return this.digestAlgorithmField;
            }
            set {
                this.digestAlgorithmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="base64Binary")]
        public byte[] key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://identity.garvazo.calranex.com/ConnectorService/CommonTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class PayloadMessageCompression {
        
        private uint uncompressedSizeField;
        
        private CompressionType algorithmField;
        
        private bool algorithmFieldSpecified;

        public uint uncompressedSize {
            get {
                return this.uncompressedSizeField;
            }
            set {
                this.uncompressedSizeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CompressionType algorithm {
            get {
                return this.algorithmField;
            }
            set {
                this.algorithmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool algorithmSpecified {
            get {
                return this.algorithmFieldSpecified;
            }
            set {
                this.algorithmFieldSpecified = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class QueryResponseMessage : PayloadMessage {
        
        private byte[] cookieField;
        
        private string lastHostField;
        
        private uint changeCountField;
        
        private bool changeCountFieldSpecified;
        
        private int referredMainPackageNoField;
        
        private bool doneForTypeField;
        
        private bool doneForOneMainPackageField;
        
        private PayloadType payloadTypeField;
        
        public QueryResponseMessage() {
            this.referredMainPackageNoField = -1;
            this.doneForTypeField = false;
            this.doneForOneMainPackageField = false;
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
        
        public string lastHost {
            get {
                return this.lastHostField;
            }
            set {
                this.lastHostField = value;
            }
        }
        
        public uint changeCount {
            get {
                return this.changeCountField;
            }
            set {
                this.changeCountField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool changeCountSpecified {
            get {
                return this.changeCountFieldSpecified;
            }
            set {
                this.changeCountFieldSpecified = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(-1)]
        public int referredMainPackageNo {
            get {
                return this.referredMainPackageNoField;
            }
            set {
                this.referredMainPackageNoField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool doneForType {
            get {
                return this.doneForTypeField;
            }
            set {
                this.doneForTypeField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool doneForOneMainPackage {
            get {
                return this.doneForOneMainPackageField;
            }
            set {
                this.doneForOneMainPackageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PayloadType payloadType {
            get {
                return this.payloadTypeField;
            }
            set {
                this.payloadTypeField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/DirSyncServiceTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DryRunResultMessage : PayloadMessage {
    }
}
