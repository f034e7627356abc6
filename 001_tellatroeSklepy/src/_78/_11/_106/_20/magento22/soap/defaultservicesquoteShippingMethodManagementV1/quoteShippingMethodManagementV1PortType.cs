namespace _78._11._106._20.magento22.soap.defaultservicesquoteShippingMethodManagementV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=quoteShippingMethodManagementV1", ConfigurationName="quoteShippingMethodManagementV1PortType")]
    public interface quoteShippingMethodManagementV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="quoteShippingMethodManagementV1GetList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="quoteShippingMethodManagementV1GetList", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        quoteShippingMethodManagementV1GetListResponse1 quoteShippingMethodManagementV1GetList(quoteShippingMethodManagementV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="quoteShippingMethodManagementV1GetList", ReplyAction="*")]
        System.Threading.Tasks.Task<quoteShippingMethodManagementV1GetListResponse1> quoteShippingMethodManagementV1GetListAsync(quoteShippingMethodManagementV1GetListRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="quoteShippingMethodManagementV1EstimateByAddressId", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="quoteShippingMethodManagementV1EstimateByAddressId", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        quoteShippingMethodManagementV1EstimateByAddressIdResponse1 quoteShippingMethodManagementV1EstimateByAddressId(quoteShippingMethodManagementV1EstimateByAddressIdRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="quoteShippingMethodManagementV1EstimateByAddressId", ReplyAction="*")]
        System.Threading.Tasks.Task<quoteShippingMethodManagementV1EstimateByAddressIdResponse1> quoteShippingMethodManagementV1EstimateByAddressIdAsync(quoteShippingMethodManagementV1EstimateByAddressIdRequest1 request);
    }
}
