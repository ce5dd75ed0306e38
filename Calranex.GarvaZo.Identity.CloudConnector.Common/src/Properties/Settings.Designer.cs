namespace Calranex.GarvaZo.Identity.CloudConnector.Common.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://sync.example/SynchronizationService-v1_0/")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string CloudConnectorCommon_SyncWebServiceV1_SynchronizationService_v1_0 {
            get {
                return ((string)(this["CloudConnectorCommon_SyncWebServiceV1_SynchronizationService_v1_0"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://identity.example/SynchronizationService-v1_0/")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string CloudConnectorCommon_ConnectorWebServiceV1_SynchronizationService_v1_0 {
            get {
                return ((string)(this["CloudConnectorCommon_ConnectorWebServiceV1_SynchronizationService_v1_0"]));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://identity.example/SynchronizationService-v1_0/")]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string CloudConnectorCommon_WebReference_SynchronizationService_v1_0 {
            get {
                return ((string)(this["CloudConnectorCommon_WebReference_SynchronizationService_v1_0"]));
            }
        }
    }
}
