namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogP" +
        "roductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProdu" +
        "ctTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInvento" +
        "ryStockRegistryV1", ConfigurationName="salesOrderRepositoryV1PortType")]
    public interface salesOrderRepositoryV1PortType {
        
        // CODEGEN: Generating message contract since message salesOrderRepositoryV1GetRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderRepositoryV1Get", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderRepositoryV1Get", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderRepositoryV1GetResponse1 salesOrderRepositoryV1Get(salesOrderRepositoryV1GetRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderRepositoryV1GetRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderRepositoryV1Get", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderRepositoryV1GetResponse1> salesOrderRepositoryV1GetAsync(salesOrderRepositoryV1GetRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderRepositoryV1GetListRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderRepositoryV1GetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderRepositoryV1GetList", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderRepositoryV1GetListResponse1 salesOrderRepositoryV1GetList(salesOrderRepositoryV1GetListRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderRepositoryV1GetListRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderRepositoryV1GetList", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderRepositoryV1GetListResponse1> salesOrderRepositoryV1GetListAsync(salesOrderRepositoryV1GetListRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderRepositoryV1SaveRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderRepositoryV1Save", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderRepositoryV1Save", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderRepositoryV1SaveResponse1 salesOrderRepositoryV1Save(salesOrderRepositoryV1SaveRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderRepositoryV1SaveRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderRepositoryV1Save", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderRepositoryV1SaveResponse1> salesOrderRepositoryV1SaveAsync(salesOrderRepositoryV1SaveRequest1 request);
    }
}
