namespace Calranex.GarvaZo.Identity.CloudConnector.Common.ConnectorWebServiceV1 {
    using System;
    using System.CodeDom.Compiler;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    [GeneratedCodeAttribute("wsdl", "4.7.3221.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SynchronizationService-v1_0SoapBinding", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MessageType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PayloadMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReturnInformationType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RunQueryMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConnectorType))]
    public partial class SynchronizationServicev1_0 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public SynchronizationServicev1_0() {
            this.Url = global::Calranex.GarvaZo.Identity.CloudConnector.Common.Properties.Settings.Default.CloudConnectorCommon_ConnectorWebServiceV1_SynchronizationService_v1_0;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("LoginResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public LoginResponseType login([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] LoginRequestType LoginRequest) {
            object[] results = this.Invoke("login", new object[] {
                        LoginRequest});
            return ((LoginResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("LogoutResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType logout([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] LogoutRequestType LogoutRequest) {
            object[] results = this.Invoke("logout", new object[] {
                        LogoutRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConfigurationResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ConfigurationResponseType getConfiguration([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] ConfigurationRequestType ConfigurationRequest) {
            object[] results = this.Invoke("getConfiguration", new object[] {
                        ConfigurationRequest});
            return ((ConfigurationResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateConfigurationResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType setConfiguration([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] UpdateConfigurationRequestType UpdateConfigurationRequest) {
            object[] results = this.Invoke("setConfiguration", new object[] {
                        UpdateConfigurationRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("RegisterConnectorResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public RegisterConnectorResponseType registerConnector([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] RegisterConnectorRequestType RegisterConnectorRequest) {
            object[] results = this.Invoke("registerConnector", new object[] {
                        RegisterConnectorRequest});
            return ((RegisterConnectorResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UnregisterConnectorResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType unregisterConnector([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] UnregisterConnectorRequestType UnregisterConnectorRequest) {
            object[] results = this.Invoke("unregisterConnector", new object[] {
                        UnregisterConnectorRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ResetConnectorSecretResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ResetPasswordMessageResponseType resetConnectorSecret([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] ConnectorInitiatedResetPasswordMessageType ResetConnectorSecretRequest) {
            object[] results = this.Invoke("resetConnectorSecret", new object[] {
                        ResetConnectorSecretRequest});
            return ((ResetPasswordMessageResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlArrayAttribute("ServiceMessages", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        [return: System.Xml.Serialization.XmlArrayItemAttribute("message", IsNullable=false)]
        public ServiceMessageType[] exchangeMessages([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] ConnectorMessagesType ConnectorMessages) {
            object[] results = this.Invoke("exchangeMessages", new object[] {
                        ConnectorMessages});
            return ((ServiceMessageType[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetImportStatusResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public GetImportStatusResponseType getImportStatus([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] GetImportStatusRequestType GetImportStatusRequest) {
            object[] results = this.Invoke("getImportStatus", new object[] {
                        GetImportStatusRequest});
            return ((GetImportStatusResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("OrganizationResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public OrganizationResponseType getOrganizations([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] OrganizationRequestType OrganizationRequest) {
            object[] results = this.Invoke("getOrganizations", new object[] {
                        OrganizationRequest});
            return ((OrganizationResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DITResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public DITResponseType getDIT([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] DITRequestType DITRequest) {
            object[] results = this.Invoke("getDIT", new object[] {
                        DITRequest});
            return ((DITResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateDITResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public DITReturnInformationType setDIT([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] UpdateDITRequestType UpdateDITRequest) {
            object[] results = this.Invoke("setDIT", new object[] {
                        UpdateDITRequest});
            return ((DITReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DITConfigResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public DITConfigResponseType getDITConfig([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] DITConfigRequestType DITConfigRequest) {
            object[] results = this.Invoke("getDITConfig", new object[] {
                        DITConfigRequest});
            return ((DITConfigResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateDITConfigResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public DITReturnInformationType setDITConfig([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] UpdateDITConfigRequestType UpdateDITConfigRequest) {
            object[] results = this.Invoke("setDITConfig", new object[] {
                        UpdateDITConfigRequest});
            return ((DITReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceCommandResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType sendServiceCommand([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] ServiceCommandRequestType ServiceCommandRequest) {
            object[] results = this.Invoke("sendServiceCommand", new object[] {
                        ServiceCommandRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ServiceInformationResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ServiceInformationResponseType getServiceInformation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] ServiceInformationRequestType ServiceInformationRequest) {
            object[] results = this.Invoke("getServiceInformation", new object[] {
                        ServiceInformationRequest});
            return ((ServiceInformationResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("LogMessagesResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public LogMessagesResponseType getLogMessages([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] LogMessagesRequestType LogMessagesRequest) {
            object[] results = this.Invoke("getLogMessages", new object[] {
                        LogMessagesRequest});
            return ((LogMessagesResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConnectorLogMessagesResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType setLogMessages([System.Xml.Serialization.XmlElementAttribute("ConnectorLogMessagesRequest", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] ConnectorLogMessagesRequestType LogMessagesRequest) {
            object[] results = this.Invoke("setLogMessages", new object[] {
                        LogMessagesRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("NotificationResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType sendNotification([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] NotificationRequestType NotificationRequest) {
            object[] results = this.Invoke("sendNotification", new object[] {
                        NotificationRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("NotificationConfigurationResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public NotificationConfigurationResponseType getNotificationConfiguration([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] NotificationConfigurationRequestType NotificationConfigurationRequest) {
            object[] results = this.Invoke("getNotificationConfiguration", new object[] {
                        NotificationConfigurationRequest});
            return ((NotificationConfigurationResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateNotificationConfigurationResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType setNotificationConfiguration([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] UpdateNotificationConfigurationRequestType UpdateNotificationConfigurationRequest) {
            object[] results = this.Invoke("setNotificationConfiguration", new object[] {
                        UpdateNotificationConfigurationRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SSOInformationResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public SSOInformationResponseType getSSOInformation([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] SSOInformationRequestType SSOInformationRequest) {
            object[] results = this.Invoke("getSSOInformation", new object[] {
                        SSOInformationRequest});
            return ((SSOInformationResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DomainResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public DomainResponseType getDomains([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] DomainRequestType DomainRequest) {
            object[] results = this.Invoke("getDomains", new object[] {
                        DomainRequest});
            return ((DomainResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("BindResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public BindResponseType bind([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] BindRequestType BindRequest) {
            object[] results = this.Invoke("bind", new object[] {
                        BindRequest});
            return ((BindResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DomainPriorityResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType setDomainPriority([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] DomainPriorityRequestType DomainPriorityRequest) {
            object[] results = this.Invoke("setDomainPriority", new object[] {
                        DomainPriorityRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SyncControlResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public SyncControlResponseType getSyncControl([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] SyncControlRequestType SyncControlRequest) {
            object[] results = this.Invoke("getSyncControl", new object[] {
                        SyncControlRequest});
            return ((SyncControlResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateSyncControlResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public ReturnInformationType setSyncControl([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] updateSyncControlRequestType updateSyncControlRequest) {
            object[] results = this.Invoke("setSyncControl", new object[] {
                        updateSyncControlRequest});
            return ((ReturnInformationType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("VerifyAttrExprResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public VerifyAttrExprResponseType verifyAttrExpr([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] VerifyAttrExprRequestType verifyAttrExprRequest) {
            object[] results = this.Invoke("verifyAttrExpr", new object[] {
                        verifyAttrExprRequest});
            return ((VerifyAttrExprResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SamplingAttrExprResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public SamplingAttrExprResponseType samplingAttrExpr([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] SamplingAttrExprRequestType samplingAttrExprRequest) {
            object[] results = this.Invoke("samplingAttrExpr", new object[] {
                        samplingAttrExprRequest});
            return ((SamplingAttrExprResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAttrExprMetaResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public GetAttrExprMetaResponseType getAttrExprMeta([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] GetAttrExprMetaRequestType getAttrExprMetaRequestType) {
            object[] results = this.Invoke("getAttrExprMeta", new object[] {
                        getAttrExprMetaRequestType});
            return ((GetAttrExprMetaResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ResponseUpgradeResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public RequestUpgradeResponseType requestUpgrade([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] RequestUpgradeRequestType requestUpgradeRequestType) {
            object[] results = this.Invoke("requestUpgrade", new object[] {
                        requestUpgradeRequestType});
            return ((RequestUpgradeResponseType)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CompleteUpgradeResponse", Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")]
        public CompleteUpgradeResponseType completeUpgrade([System.Xml.Serialization.XmlElementAttribute(Namespace="http://identity.connector.example/ConnectorService/Service/v1_0")] CompleteUpgradeRequestType completeUpgradeRequestType) {
            object[] results = this.Invoke("completeUpgrade", new object[] {
                        completeUpgradeRequestType});
            return ((CompleteUpgradeResponseType)(results[0]));
        }
    }
}
