namespace _78._11._106._20.magento22.soap.defaultservicescatalogAttributeSetRepositoryV12CcatalogAttributeSetManagementV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogAttributeSetRepositoryV1%2Cc" +
        "atalogAttributeSetManagementV1", ConfigurationName="catalogAttributeSetRepositoryV1PortType")]
    public interface catalogAttributeSetRepositoryV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogAttributeSetRepositoryV1GetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogAttributeSetRepositoryV12CcatalogAttributeSetManagementV1.GenericFault), Action="catalogAttributeSetRepositoryV1GetList", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogAttributeSetRepositoryV1GetListResponse1 catalogAttributeSetRepositoryV1GetList(catalogAttributeSetRepositoryV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogAttributeSetRepositoryV1GetList", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogAttributeSetRepositoryV1GetListResponse1> catalogAttributeSetRepositoryV1GetListAsync(catalogAttributeSetRepositoryV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogAttributeSetRepositoryV1Get", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogAttributeSetRepositoryV12CcatalogAttributeSetManagementV1.GenericFault), Action="catalogAttributeSetRepositoryV1Get", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogAttributeSetRepositoryV1GetResponse1 catalogAttributeSetRepositoryV1Get(catalogAttributeSetRepositoryV1GetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogAttributeSetRepositoryV1Get", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogAttributeSetRepositoryV1GetResponse1> catalogAttributeSetRepositoryV1GetAsync(catalogAttributeSetRepositoryV1GetRequest1 request);
    }
}
