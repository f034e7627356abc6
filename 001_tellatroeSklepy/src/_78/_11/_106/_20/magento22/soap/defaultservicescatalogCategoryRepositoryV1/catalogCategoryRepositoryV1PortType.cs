namespace _78._11._106._20.magento22.soap.defaultservicescatalogCategoryRepositoryV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogCategoryRepositoryV1", ConfigurationName="catalogCategoryRepositoryV1PortType")]
    public interface catalogCategoryRepositoryV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryRepositoryV1DeleteByIdentifier", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogCategoryRepositoryV1.GenericFault), Action="catalogCategoryRepositoryV1DeleteByIdentifier", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CatalogDataProductAttributeMediaGalleryEntryInterface))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogCategoryRepositoryV1DeleteByIdentifierResponse1 catalogCategoryRepositoryV1DeleteByIdentifier(catalogCategoryRepositoryV1DeleteByIdentifierRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryRepositoryV1DeleteByIdentifier", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogCategoryRepositoryV1DeleteByIdentifierResponse1> catalogCategoryRepositoryV1DeleteByIdentifierAsync(catalogCategoryRepositoryV1DeleteByIdentifierRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryRepositoryV1Get", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogCategoryRepositoryV1.GenericFault), Action="catalogCategoryRepositoryV1Get", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CatalogDataProductAttributeMediaGalleryEntryInterface))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogCategoryRepositoryV1GetResponse1 catalogCategoryRepositoryV1Get(catalogCategoryRepositoryV1GetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryRepositoryV1Get", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogCategoryRepositoryV1GetResponse1> catalogCategoryRepositoryV1GetAsync(catalogCategoryRepositoryV1GetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryRepositoryV1Save", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogCategoryRepositoryV1.GenericFault), Action="catalogCategoryRepositoryV1Save", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CatalogDataProductAttributeMediaGalleryEntryInterface))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogCategoryRepositoryV1SaveResponse1 catalogCategoryRepositoryV1Save(catalogCategoryRepositoryV1SaveRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryRepositoryV1Save", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogCategoryRepositoryV1SaveResponse1> catalogCategoryRepositoryV1SaveAsync(catalogCategoryRepositoryV1SaveRequest1 request);
    }
}
