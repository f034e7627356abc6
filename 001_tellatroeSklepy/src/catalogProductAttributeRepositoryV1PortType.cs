namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2Cca" +
        "talogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogPr" +
        "oductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInvento" +
        "ryStockRegistryV1", ConfigurationName="catalogProductAttributeRepositoryV1PortType")]
    public interface catalogProductAttributeRepositoryV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeRepositoryV1Get", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogProductAttributeRepositoryV1Get", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeRepositoryV1GetResponse1 catalogProductAttributeRepositoryV1Get(catalogProductAttributeRepositoryV1GetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeRepositoryV1Get", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeRepositoryV1GetResponse1> catalogProductAttributeRepositoryV1GetAsync(catalogProductAttributeRepositoryV1GetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeRepositoryV1GetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogProductAttributeRepositoryV1GetList", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeRepositoryV1GetListResponse1 catalogProductAttributeRepositoryV1GetList(catalogProductAttributeRepositoryV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeRepositoryV1GetList", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeRepositoryV1GetListResponse1> catalogProductAttributeRepositoryV1GetListAsync(catalogProductAttributeRepositoryV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeRepositoryV1Save", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogProductAttributeRepositoryV1Save", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeRepositoryV1SaveResponse1 catalogProductAttributeRepositoryV1Save(catalogProductAttributeRepositoryV1SaveRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeRepositoryV1Save", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeRepositoryV1SaveResponse1> catalogProductAttributeRepositoryV1SaveAsync(catalogProductAttributeRepositoryV1SaveRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeRepositoryV1DeleteById", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogProductAttributeRepositoryV1DeleteById", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeRepositoryV1DeleteByIdResponse1 catalogProductAttributeRepositoryV1DeleteById(catalogProductAttributeRepositoryV1DeleteByIdRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeRepositoryV1DeleteById", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeRepositoryV1DeleteByIdResponse1> catalogProductAttributeRepositoryV1DeleteByIdAsync(catalogProductAttributeRepositoryV1DeleteByIdRequest1 request);
    }
}
