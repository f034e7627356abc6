namespace _78._11._106._20.magento22.soap.defaultservicesquotePaymentMethodManagementV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=quotePaymentMethodManagementV1", ConfigurationName="quotePaymentMethodManagementV1PortType")]
    public interface quotePaymentMethodManagementV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="quotePaymentMethodManagementV1Get", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="quotePaymentMethodManagementV1Get", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        quotePaymentMethodManagementV1GetResponse1 quotePaymentMethodManagementV1Get(quotePaymentMethodManagementV1GetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="quotePaymentMethodManagementV1Get", ReplyAction="*")]
        System.Threading.Tasks.Task<quotePaymentMethodManagementV1GetResponse1> quotePaymentMethodManagementV1GetAsync(quotePaymentMethodManagementV1GetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="quotePaymentMethodManagementV1Set", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="quotePaymentMethodManagementV1Set", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        quotePaymentMethodManagementV1SetResponse1 quotePaymentMethodManagementV1Set(quotePaymentMethodManagementV1SetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="quotePaymentMethodManagementV1Set", ReplyAction="*")]
        System.Threading.Tasks.Task<quotePaymentMethodManagementV1SetResponse1> quotePaymentMethodManagementV1SetAsync(quotePaymentMethodManagementV1SetRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="quotePaymentMethodManagementV1GetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="quotePaymentMethodManagementV1GetList", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        quotePaymentMethodManagementV1GetListResponse1 quotePaymentMethodManagementV1GetList(quotePaymentMethodManagementV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="quotePaymentMethodManagementV1GetList", ReplyAction="*")]
        System.Threading.Tasks.Task<quotePaymentMethodManagementV1GetListResponse1> quotePaymentMethodManagementV1GetListAsync(quotePaymentMethodManagementV1GetListRequest1 request);
    }
}
