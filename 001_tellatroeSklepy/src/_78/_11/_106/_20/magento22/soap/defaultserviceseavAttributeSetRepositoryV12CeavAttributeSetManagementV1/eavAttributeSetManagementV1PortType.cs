namespace _78._11._106._20.magento22.soap.defaultserviceseavAttributeSetRepositoryV12CeavAttributeSetManagementV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=eavAttributeSetRepositoryV1%2CeavA" +
        "ttributeSetManagementV1", ConfigurationName="eavAttributeSetManagementV1PortType")]
    public interface eavAttributeSetManagementV1PortType {
        
        // CODEGEN: Generating message contract since message eavAttributeSetManagementV1CreateRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetManagementV1Create", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="eavAttributeSetManagementV1Create", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        eavAttributeSetManagementV1CreateResponse1 eavAttributeSetManagementV1Create(eavAttributeSetManagementV1CreateRequest1 request);
        
        // CODEGEN: Generating message contract since message eavAttributeSetManagementV1CreateRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetManagementV1Create", ReplyAction="*")]
        System.Threading.Tasks.Task<eavAttributeSetManagementV1CreateResponse1> eavAttributeSetManagementV1CreateAsync(eavAttributeSetManagementV1CreateRequest1 request);
    }
}
