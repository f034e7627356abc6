namespace _78._11._106._20.magento22.soap.defaultservicescatalogAttributeSetManagementV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogAttributeSetManagementV1", ConfigurationName="catalogAttributeSetManagementV1PortType")]
    public interface catalogAttributeSetManagementV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogAttributeSetManagementV1Create", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogAttributeSetManagementV1.GenericFault), Action="catalogAttributeSetManagementV1Create", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogAttributeSetManagementV1CreateResponse1 catalogAttributeSetManagementV1Create(catalogAttributeSetManagementV1CreateRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogAttributeSetManagementV1Create", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogAttributeSetManagementV1CreateResponse1> catalogAttributeSetManagementV1CreateAsync(catalogAttributeSetManagementV1CreateRequest1 request);
    }
}
