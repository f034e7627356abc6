namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogP" +
        "roductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProdu" +
        "ctTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInvento" +
        "ryStockRegistryV1", ConfigurationName="catalogProductTypeListV1PortType")]
    public interface catalogProductTypeListV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductTypeListV1GetProductTypes", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="catalogProductTypeListV1GetProductTypes", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        catalogProductTypeListV1GetProductTypesResponse1 catalogProductTypeListV1GetProductTypes(catalogProductTypeListV1GetProductTypesRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductTypeListV1GetProductTypes", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductTypeListV1GetProductTypesResponse1> catalogProductTypeListV1GetProductTypesAsync(catalogProductTypeListV1GetProductTypesRequest1 request);
    }
}
