namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogP" +
        "roductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProdu" +
        "ctTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInvento" +
        "ryStockRegistryV1", ConfigurationName="catalogProductRepositoryV1PortType")]
    public interface catalogProductRepositoryV1PortType {
        
        // CODEGEN: Generating message contract since message catalogProductRepositoryV1SaveRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductRepositoryV1Save", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="catalogProductRepositoryV1Save", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        catalogProductRepositoryV1SaveResponse1 catalogProductRepositoryV1Save(catalogProductRepositoryV1SaveRequest1 request);
        
        // CODEGEN: Generating message contract since message catalogProductRepositoryV1SaveRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductRepositoryV1Save", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductRepositoryV1SaveResponse1> catalogProductRepositoryV1SaveAsync(catalogProductRepositoryV1SaveRequest1 request);
        
        // CODEGEN: Generating message contract since message catalogProductRepositoryV1DeleteByIdRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductRepositoryV1DeleteById", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="catalogProductRepositoryV1DeleteById", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        catalogProductRepositoryV1DeleteByIdResponse1 catalogProductRepositoryV1DeleteById(catalogProductRepositoryV1DeleteByIdRequest1 request);
        
        // CODEGEN: Generating message contract since message catalogProductRepositoryV1DeleteByIdRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductRepositoryV1DeleteById", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductRepositoryV1DeleteByIdResponse1> catalogProductRepositoryV1DeleteByIdAsync(catalogProductRepositoryV1DeleteByIdRequest1 request);
        
        // CODEGEN: Generating message contract since message catalogProductRepositoryV1GetListRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductRepositoryV1GetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="catalogProductRepositoryV1GetList", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        catalogProductRepositoryV1GetListResponse1 catalogProductRepositoryV1GetList(catalogProductRepositoryV1GetListRequest1 request);
        
        // CODEGEN: Generating message contract since message catalogProductRepositoryV1GetListRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductRepositoryV1GetList", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductRepositoryV1GetListResponse1> catalogProductRepositoryV1GetListAsync(catalogProductRepositoryV1GetListRequest1 request);
        
        // CODEGEN: Generating message contract since message catalogProductRepositoryV1GetRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductRepositoryV1Get", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="catalogProductRepositoryV1Get", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        catalogProductRepositoryV1GetResponse1 catalogProductRepositoryV1Get(catalogProductRepositoryV1GetRequest1 request);
        
        // CODEGEN: Generating message contract since message catalogProductRepositoryV1GetRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductRepositoryV1Get", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductRepositoryV1GetResponse1> catalogProductRepositoryV1GetAsync(catalogProductRepositoryV1GetRequest1 request);
    }
}
