namespace _78._11._106._20.magento22.soap.defaultserviceseavAttributeSetRepositoryV12CeavAttributeSetManagementV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=eavAttributeSetRepositoryV1%2CeavA" +
        "ttributeSetManagementV1", ConfigurationName="eavAttributeSetRepositoryV1PortType")]
    public interface eavAttributeSetRepositoryV1PortType {
        
        // CODEGEN: Generating message contract since message eavAttributeSetRepositoryV1GetListRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetRepositoryV1GetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="eavAttributeSetRepositoryV1GetList", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        eavAttributeSetRepositoryV1GetListResponse1 eavAttributeSetRepositoryV1GetList(eavAttributeSetRepositoryV1GetListRequest1 request);
        
        // CODEGEN: Generating message contract since message eavAttributeSetRepositoryV1GetListRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetRepositoryV1GetList", ReplyAction="*")]
        System.Threading.Tasks.Task<eavAttributeSetRepositoryV1GetListResponse1> eavAttributeSetRepositoryV1GetListAsync(eavAttributeSetRepositoryV1GetListRequest1 request);
        
        // CODEGEN: Generating message contract since message eavAttributeSetRepositoryV1GetRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetRepositoryV1Get", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="eavAttributeSetRepositoryV1Get", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        eavAttributeSetRepositoryV1GetResponse1 eavAttributeSetRepositoryV1Get(eavAttributeSetRepositoryV1GetRequest1 request);
        
        // CODEGEN: Generating message contract since message eavAttributeSetRepositoryV1GetRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetRepositoryV1Get", ReplyAction="*")]
        System.Threading.Tasks.Task<eavAttributeSetRepositoryV1GetResponse1> eavAttributeSetRepositoryV1GetAsync(eavAttributeSetRepositoryV1GetRequest1 request);
        
        // CODEGEN: Generating message contract since message eavAttributeSetRepositoryV1DeleteByIdRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetRepositoryV1DeleteById", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="eavAttributeSetRepositoryV1DeleteById", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        eavAttributeSetRepositoryV1DeleteByIdResponse1 eavAttributeSetRepositoryV1DeleteById(eavAttributeSetRepositoryV1DeleteByIdRequest1 request);
        
        // CODEGEN: Generating message contract since message eavAttributeSetRepositoryV1DeleteByIdRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetRepositoryV1DeleteById", ReplyAction="*")]
        System.Threading.Tasks.Task<eavAttributeSetRepositoryV1DeleteByIdResponse1> eavAttributeSetRepositoryV1DeleteByIdAsync(eavAttributeSetRepositoryV1DeleteByIdRequest1 request);
        
        // CODEGEN: Generating message contract since message eavAttributeSetRepositoryV1SaveRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetRepositoryV1Save", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="eavAttributeSetRepositoryV1Save", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        eavAttributeSetRepositoryV1SaveResponse1 eavAttributeSetRepositoryV1Save(eavAttributeSetRepositoryV1SaveRequest1 request);
        
        // CODEGEN: Generating message contract since message eavAttributeSetRepositoryV1SaveRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="eavAttributeSetRepositoryV1Save", ReplyAction="*")]
        System.Threading.Tasks.Task<eavAttributeSetRepositoryV1SaveResponse1> eavAttributeSetRepositoryV1SaveAsync(eavAttributeSetRepositoryV1SaveRequest1 request);
    }
}
