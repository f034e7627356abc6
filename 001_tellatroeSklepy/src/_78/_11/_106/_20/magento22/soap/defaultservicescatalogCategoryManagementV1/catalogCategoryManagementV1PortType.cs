namespace _78._11._106._20.magento22.soap.defaultservicescatalogCategoryManagementV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogCategoryManagementV1", ConfigurationName="catalogCategoryManagementV1PortType")]
    public interface catalogCategoryManagementV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryManagementV1GetTree", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogCategoryManagementV1.GenericFault), Action="catalogCategoryManagementV1GetTree", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogCategoryManagementV1GetTreeResponse1 catalogCategoryManagementV1GetTree(catalogCategoryManagementV1GetTreeRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryManagementV1GetTree", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogCategoryManagementV1GetTreeResponse1> catalogCategoryManagementV1GetTreeAsync(catalogCategoryManagementV1GetTreeRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryManagementV1Move", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogCategoryManagementV1.GenericFault), Action="catalogCategoryManagementV1Move", Name="GenericFault")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogCategoryManagementV1MoveResponse1 catalogCategoryManagementV1Move(catalogCategoryManagementV1MoveRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogCategoryManagementV1Move", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogCategoryManagementV1MoveResponse1> catalogCategoryManagementV1MoveAsync(catalogCategoryManagementV1MoveRequest1 request);
    }
}
