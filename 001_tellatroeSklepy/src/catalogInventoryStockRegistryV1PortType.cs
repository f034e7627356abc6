namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2Cca" +
        "talogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogPr" +
        "oductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInvento" +
        "ryStockRegistryV1", ConfigurationName="catalogInventoryStockRegistryV1PortType")]
    public interface catalogInventoryStockRegistryV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogInventoryStockRegistryV1GetStockItemBySku", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogInventoryStockRegistryV1GetStockItemBySku", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogInventoryStockRegistryV1GetStockItemBySkuResponse1 catalogInventoryStockRegistryV1GetStockItemBySku(catalogInventoryStockRegistryV1GetStockItemBySkuRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogInventoryStockRegistryV1GetStockItemBySku", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogInventoryStockRegistryV1GetStockItemBySkuResponse1> catalogInventoryStockRegistryV1GetStockItemBySkuAsync(catalogInventoryStockRegistryV1GetStockItemBySkuRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogInventoryStockRegistryV1UpdateStockItemBySku", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogInventoryStockRegistryV1UpdateStockItemBySku", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse1 catalogInventoryStockRegistryV1UpdateStockItemBySku(catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogInventoryStockRegistryV1UpdateStockItemBySku", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse1> catalogInventoryStockRegistryV1UpdateStockItemBySkuAsync(catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogInventoryStockRegistryV1GetLowStockItems", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogInventoryStockRegistryV1GetLowStockItems", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogInventoryStockRegistryV1GetLowStockItemsResponse1 catalogInventoryStockRegistryV1GetLowStockItems(catalogInventoryStockRegistryV1GetLowStockItemsRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogInventoryStockRegistryV1GetLowStockItems", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogInventoryStockRegistryV1GetLowStockItemsResponse1> catalogInventoryStockRegistryV1GetLowStockItemsAsync(catalogInventoryStockRegistryV1GetLowStockItemsRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogInventoryStockRegistryV1GetStockStatusBySku", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1.GenericFault), Action="catalogInventoryStockRegistryV1GetStockStatusBySku", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogInventoryStockRegistryV1GetStockStatusBySkuResponse1 catalogInventoryStockRegistryV1GetStockStatusBySku(catalogInventoryStockRegistryV1GetStockStatusBySkuRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogInventoryStockRegistryV1GetStockStatusBySku", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogInventoryStockRegistryV1GetStockStatusBySkuResponse1> catalogInventoryStockRegistryV1GetStockStatusBySkuAsync(catalogInventoryStockRegistryV1GetStockStatusBySkuRequest1 request);
    }
}
