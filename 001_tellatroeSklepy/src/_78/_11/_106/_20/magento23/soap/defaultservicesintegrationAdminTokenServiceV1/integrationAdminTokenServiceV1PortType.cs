namespace _78._11._106._20.magento23.soap.defaultservicesintegrationAdminTokenServiceV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=integrationAdminTokenServiceV1", ConfigurationName="integrationAdminTokenServiceV1PortType")]
    public interface integrationAdminTokenServiceV1PortType {
        
        // CODEGEN: Generating message contract since message integrationAdminTokenServiceV1CreateAdminAccessTokenRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="integrationAdminTokenServiceV1CreateAdminAccessToken", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="integrationAdminTokenServiceV1CreateAdminAccessToken", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        integrationAdminTokenServiceV1CreateAdminAccessTokenResponse1 integrationAdminTokenServiceV1CreateAdminAccessToken(integrationAdminTokenServiceV1CreateAdminAccessTokenRequest1 request);
        
        // CODEGEN: Generating message contract since message integrationAdminTokenServiceV1CreateAdminAccessTokenRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="integrationAdminTokenServiceV1CreateAdminAccessToken", ReplyAction="*")]
        System.Threading.Tasks.Task<integrationAdminTokenServiceV1CreateAdminAccessTokenResponse1> integrationAdminTokenServiceV1CreateAdminAccessTokenAsync(integrationAdminTokenServiceV1CreateAdminAccessTokenRequest1 request);
    }
}
