namespace Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1 {
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ImportTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class DryRunData {
        
        private string[] userDeletedField;
        
        private string[] groupDeletedField;
        
        private string[] objectAddedField;
        
        private string[] objectMatchedField;

        [System.Xml.Serialization.XmlElementAttribute("UserDeleted")]
        public string[] UserDeleted {
            get {
                return this.userDeletedField;
            }
            set {
                this.userDeletedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("GroupDeleted")]
        public string[] GroupDeleted {
            get {
                return this.groupDeletedField;
            }
            set {
                this.groupDeletedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ObjectAdded")]
        public string[] ObjectAdded {
            get {
                return this.objectAddedField;
            }
            set {
                this.objectAddedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("ObjectMatched")]
        public string[] ObjectMatched {
            get {
                return this.objectMatchedField;
            }
            set {
                this.objectMatchedField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ImportTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetImportStatusResponseType {
        
        private string importTaskIDField;
        
        private ImportStatus importStatusField;
        
        private long startTimeField;
        
        private long endTimeField;
        
        private int objectAddedField;
        
        private int objectDeletedField;
        
        private int objectModifiedField;
        
        private int failureCountField;
        
        private int warningCountField;
        
        private int userChangeCountField;
        
        private int groupChangeCountField;
        
        private bool dryRunField;
        
        private bool fullSyncField;
        
        private string[] logMessagesField;
        
        private DryRunData dryRunDataField;

        public string importTaskID {
            get {
                return this.importTaskIDField;
            }
            set {
                this.importTaskIDField = value;
            }
        }
        
        public ImportStatus importStatus {
            get {
                return this.importStatusField;
            }
            set {
                this.importStatusField = value;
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
        
        public int objectAdded {
            get {
                return this.objectAddedField;
            }
            set {
                this.objectAddedField = value;
            }
        }
        
        public int objectDeleted {
            get {
                return this.objectDeletedField;
            }
            set {
                this.objectDeletedField = value;
            }
        }
        
        public int objectModified {
            get {
                return this.objectModifiedField;
            }
            set {
                this.objectModifiedField = value;
            }
        }
        
        public int failureCount {
            get {
                return this.failureCountField;
            }
            set {
                this.failureCountField = value;
            }
        }
        
        public int warningCount {
            get {
                return this.warningCountField;
            }
            set {
                this.warningCountField = value;
            }
        }
        
        public int userChangeCount {
            get {
                return this.userChangeCountField;
            }
            set {
                this.userChangeCountField = value;
            }
        }
        
        public int groupChangeCount {
            get {
                return this.groupChangeCountField;
            }
            set {
                this.groupChangeCountField = value;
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
        
        public bool fullSync {
            get {
                return this.fullSyncField;
            }
            set {
                this.fullSyncField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("logMessages")]
        public string[] logMessages {
            get {
                return this.logMessagesField;
            }
            set {
                this.logMessagesField = value;
            }
        }
        
        public DryRunData dryRunData {
            get {
                return this.dryRunDataField;
            }
            set {
                this.dryRunDataField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://identity.garvazo.calranex.com/ConnectorService/ImportTypes/v1_0")]
    [GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public class GetImportStatusRequestType {
        
        private string sessionIDField;
        
        private string importTaskIDField;
        
        private bool returnLogsField;
        
        private bool returnLogsFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string sessionID {
            get {
                return this.sessionIDField;
            }
            set {
                this.sessionIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string importTaskID {
            get {
                return this.importTaskIDField;
            }
            set {
                this.importTaskIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool returnLogs {
            get {
                return this.returnLogsField;
            }
            set {
                this.returnLogsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool returnLogsSpecified {
            get {
                return this.returnLogsFieldSpecified;
            }
            set {
                this.returnLogsFieldSpecified = value;
            }
        }
    }
}
