namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductRepositoryV12CcatalogProductAttributeTypesListV12CcatalogProductAttributeRepositoryV12CcatalogProductTypeListV12CsalesOrderRepositoryV12CsalesOrderManagementV12CcatalogInventoryStockRegistryV1 {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductRepositoryV1%2CcatalogP" +
        "roductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2CcatalogProdu" +
        "ctTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInvento" +
        "ryStockRegistryV1", ConfigurationName="salesOrderManagementV1PortType")]
    public interface salesOrderManagementV1PortType {
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1GetStatusRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1GetStatus", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderManagementV1GetStatus", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderManagementV1GetStatusResponse1 salesOrderManagementV1GetStatus(salesOrderManagementV1GetStatusRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1GetStatusRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1GetStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderManagementV1GetStatusResponse1> salesOrderManagementV1GetStatusAsync(salesOrderManagementV1GetStatusRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1CancelRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1Cancel", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderManagementV1Cancel", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderManagementV1CancelResponse1 salesOrderManagementV1Cancel(salesOrderManagementV1CancelRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1CancelRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1Cancel", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderManagementV1CancelResponse1> salesOrderManagementV1CancelAsync(salesOrderManagementV1CancelRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1NotifyRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1Notify", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderManagementV1Notify", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderManagementV1NotifyResponse1 salesOrderManagementV1Notify(salesOrderManagementV1NotifyRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1NotifyRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1Notify", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderManagementV1NotifyResponse1> salesOrderManagementV1NotifyAsync(salesOrderManagementV1NotifyRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1HoldRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1Hold", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderManagementV1Hold", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderManagementV1HoldResponse1 salesOrderManagementV1Hold(salesOrderManagementV1HoldRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1HoldRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1Hold", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderManagementV1HoldResponse1> salesOrderManagementV1HoldAsync(salesOrderManagementV1HoldRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1UnHoldRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1UnHold", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderManagementV1UnHold", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderManagementV1UnHoldResponse1 salesOrderManagementV1UnHold(salesOrderManagementV1UnHoldRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1UnHoldRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1UnHold", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderManagementV1UnHoldResponse1> salesOrderManagementV1UnHoldAsync(salesOrderManagementV1UnHoldRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1AddCommentRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1AddComment", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderManagementV1AddComment", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderManagementV1AddCommentResponse1 salesOrderManagementV1AddComment(salesOrderManagementV1AddCommentRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1AddCommentRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1AddComment", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderManagementV1AddCommentResponse1> salesOrderManagementV1AddCommentAsync(salesOrderManagementV1AddCommentRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1GetCommentsListRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1GetCommentsList", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(GenericFault), Action="salesOrderManagementV1GetCommentsList", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        salesOrderManagementV1GetCommentsListResponse1 salesOrderManagementV1GetCommentsList(salesOrderManagementV1GetCommentsListRequest1 request);
        
        // CODEGEN: Generating message contract since message salesOrderManagementV1GetCommentsListRequest is not wrapper compatible
        [System.ServiceModel.OperationContractAttribute(Action="salesOrderManagementV1GetCommentsList", ReplyAction="*")]
        System.Threading.Tasks.Task<salesOrderManagementV1GetCommentsListResponse1> salesOrderManagementV1GetCommentsListAsync(salesOrderManagementV1GetCommentsListRequest1 request);
    }
}
