namespace _78._11._106._20.magento22.soap.defaultservicescatalogProductAttributeManagementV1 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://203.0.113.20/magento22/soap/default?services=catalogProductAttributeManagementV" +
        "1", ConfigurationName="catalogProductAttributeManagementV1PortType")]
    public interface catalogProductAttributeManagementV1PortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeManagementV1GetAttributes", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductAttributeManagementV1.GenericFault), Action="catalogProductAttributeManagementV1GetAttributes", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CatalogDataProductAttributeMediaGalleryEntryInterface))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeManagementV1GetAttributesResponse1 catalogProductAttributeManagementV1GetAttributes(catalogProductAttributeManagementV1GetAttributesRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeManagementV1GetAttributes", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeManagementV1GetAttributesResponse1> catalogProductAttributeManagementV1GetAttributesAsync(catalogProductAttributeManagementV1GetAttributesRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeManagementV1Assign", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductAttributeManagementV1.GenericFault), Action="catalogProductAttributeManagementV1Assign", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CatalogDataProductAttributeMediaGalleryEntryInterface))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeManagementV1AssignResponse1 catalogProductAttributeManagementV1Assign(catalogProductAttributeManagementV1AssignRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeManagementV1Assign", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeManagementV1AssignResponse1> catalogProductAttributeManagementV1AssignAsync(catalogProductAttributeManagementV1AssignRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeManagementV1Unassign", ReplyAction="*")]
        [System.ServiceModel.FaultContractAttribute(typeof(_78._11._106._20.magento22.soap.defaultservicescatalogProductAttributeManagementV1.GenericFault), Action="catalogProductAttributeManagementV1Unassign", Name="GenericFault")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(CatalogDataProductAttributeMediaGalleryEntryInterface))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(GenericFault))]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        catalogProductAttributeManagementV1UnassignResponse1 catalogProductAttributeManagementV1Unassign(catalogProductAttributeManagementV1UnassignRequest1 request);
        
        [System.ServiceModel.OperationContractAttribute(Action="catalogProductAttributeManagementV1Unassign", ReplyAction="*")]
        System.Threading.Tasks.Task<catalogProductAttributeManagementV1UnassignResponse1> catalogProductAttributeManagementV1UnassignAsync(catalogProductAttributeManagementV1UnassignRequest1 request);
    }
}
