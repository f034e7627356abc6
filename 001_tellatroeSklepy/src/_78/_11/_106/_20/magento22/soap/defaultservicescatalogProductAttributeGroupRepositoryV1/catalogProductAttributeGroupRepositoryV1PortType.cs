namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductAttributeGroupRepositoryV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductAttributeGroupRepos" +
        "itoryV1", ConfigurationName="catalogProductAttributeGroupRepositoryV1PortType")]
    public interface catalogProductAttributeGroupRepositoryV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeGroupRepositoryV1GetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductAttributeGroupRepositoryV1.GenericFault), Action="catalogProductAttributeGroupRepositoryV1GetList", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeGroupRepositoryV1GetListResponse1 catalogProductAttributeGroupRepositoryV1GetList(catalogProductAttributeGroupRepositoryV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeGroupRepositoryV1GetList", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeGroupRepositoryV1GetListResponse1> catalogProductAttributeGroupRepositoryV1GetListAsync(catalogProductAttributeGroupRepositoryV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeGroupRepositoryV1Save", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductAttributeGroupRepositoryV1.GenericFault), Action="catalogProductAttributeGroupRepositoryV1Save", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeGroupRepositoryV1SaveResponse1 catalogProductAttributeGroupRepositoryV1Save(catalogProductAttributeGroupRepositoryV1SaveRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeGroupRepositoryV1Save", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeGroupRepositoryV1SaveResponse1> catalogProductAttributeGroupRepositoryV1SaveAsync(catalogProductAttributeGroupRepositoryV1SaveRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeGroupRepositoryV1DeleteById", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductAttributeGroupRepositoryV1.GenericFault), Action="catalogProductAttributeGroupRepositoryV1DeleteById", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeGroupRepositoryV1DeleteByIdResponse1 catalogProductAttributeGroupRepositoryV1DeleteById(catalogProductAttributeGroupRepositoryV1DeleteByIdRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeGroupRepositoryV1DeleteById", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeGroupRepositoryV1DeleteByIdResponse1> catalogProductAttributeGroupRepositoryV1DeleteByIdAsync(catalogProductAttributeGroupRepositoryV1DeleteByIdRequest1 request);
    }
}
