namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2Cca" +
        "talogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogPr" +
        "oductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInvento" +
        "ryStockRegistryV1", ConfigurationName="catalogProductAttributeTypesListV1PortType")]
    public interface catalogProductAttributeTypesListV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeTypesListV1GetItems", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogProductAttributeTypesListV1GetItems", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeTypesListV1GetItemsResponse1 catalogProductAttributeTypesListV1GetItems(catalogProductAttributeTypesListV1GetItemsRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeTypesListV1GetItems", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeTypesListV1GetItemsResponse1> catalogProductAttributeTypesListV1GetItemsAsync(catalogProductAttributeTypesListV1GetItemsRequest1 request);
    }
}
