/*
 * Builds the WCF client side for two Magento SOAP services: reading the category tree, and saving
 * or deleting one category. Each public client method puts a request DTO into its message contract
 * and calls the explicit interface implementation. That implementation passes a lambda to the base
 * class Invoke, which runs the call on a channel, and the method then returns the body member of
 * the reply contract. XmlSerializerFormat on each operation makes XmlSerializer write the bodies,
 * so element names come from member names and optional members follow its Specified convention.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// Magento SOAP: category tree and category repository.
// Shapes follow the service contracts: one port type per service with the operations the jobs
// call, unwrapped message contracts <op>Request1/<op>Response1 whose body element is <op>Request or
// <op>Response, and DTOs whose arrays are written as <name><item>...</item></name>. An optional value
// member is sent only when its xxxSpecified flag is set; assigning the value sets the flag. On the
// wire every element is in the service namespace (see MagentoSoapFormatter).
namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Category tree of the shop.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.CategoryManagement, ConfigurationName = "catalogCategoryManagementV1PortType")]
    public interface catalogCategoryManagementV1PortType
    {
        /// <summary>
        /// Action is the SOAP action sent with the call. ReplyAction "*" lets the reply carry any
        /// action value.
        /// </summary>
        [OperationContract(Action = "catalogCategoryManagementV1GetTree", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogCategoryManagementV1GetTreeResponse1 catalogCategoryManagementV1GetTree(catalogCategoryManagementV1GetTreeRequest1 request);
    }

    public partial class catalogCategoryManagementV1PortTypeClient : MagentoClientBase<catalogCategoryManagementV1PortType>, catalogCategoryManagementV1PortType
    {
        /// <summary>
        /// The parameterless constructor leaves all endpoint and binding setup to the base class.
        /// The other constructor takes an explicit binding and address.
        /// </summary>
        public catalogCategoryManagementV1PortTypeClient()
        {
        }

        public catalogCategoryManagementV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// The explicit interface member is the only place the channel is touched. The proxy's own
        /// channel operation is reached through the lambda handed to Invoke, not called directly.
        /// </summary>
        catalogCategoryManagementV1GetTreeResponse1 catalogCategoryManagementV1PortType.catalogCategoryManagementV1GetTree(catalogCategoryManagementV1GetTreeRequest1 request) => Invoke(channel => channel.catalogCategoryManagementV1GetTree(request));

        /// <summary>
        /// Callers use this overload with the plain DTO. The cast to the interface is needed
        /// because the wire-level method is implemented explicitly and so is not visible on the
        /// class.
        /// </summary>
        public CatalogCategoryManagementV1GetTreeResponse catalogCategoryManagementV1GetTree(CatalogCategoryManagementV1GetTreeRequest catalogCategoryManagementV1GetTreeRequest) =>
            ((catalogCategoryManagementV1PortType)this).catalogCategoryManagementV1GetTree(new catalogCategoryManagementV1GetTreeRequest1(catalogCategoryManagementV1GetTreeRequest)).catalogCategoryManagementV1GetTreeResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogCategoryManagementV1GetTreeRequest1
    {
        /// <summary>
        /// Order 0 places this member as the single body part. Its Namespace puts the body element
        /// in the category management namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.CategoryManagement, Order = 0)]
        public CatalogCategoryManagementV1GetTreeRequest catalogCategoryManagementV1GetTreeRequest;

        public catalogCategoryManagementV1GetTreeRequest1() { }

        public catalogCategoryManagementV1GetTreeRequest1(CatalogCategoryManagementV1GetTreeRequest catalogCategoryManagementV1GetTreeRequest) { this.catalogCategoryManagementV1GetTreeRequest = catalogCategoryManagementV1GetTreeRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogCategoryManagementV1GetTreeResponse1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.CategoryManagement, Order = 0)]
        public CatalogCategoryManagementV1GetTreeResponse catalogCategoryManagementV1GetTreeResponse;

        public catalogCategoryManagementV1GetTreeResponse1() { }

        public catalogCategoryManagementV1GetTreeResponse1(CatalogCategoryManagementV1GetTreeResponse catalogCategoryManagementV1GetTreeResponse) { this.catalogCategoryManagementV1GetTreeResponse = catalogCategoryManagementV1GetTreeResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.CategoryManagement)]
    public partial class CatalogCategoryManagementV1GetTreeRequest
    {
        /// <summary>
        /// Reading the getter never sets the flag, only the setter does. With rootCategoryId unset,
        /// no rootCategoryId element is written and the server picks the root. Assigning 0 still
        /// sends &lt;rootCategoryId&gt;0&lt;/rootCategoryId&gt;.
        /// </summary>
        public int rootCategoryId { get => _rootCategoryId; set { _rootCategoryId = value; rootCategoryIdSpecified = true; } }
        private int _rootCategoryId;
        /// <summary>
        /// XmlSerializer reads this flag by its name pattern even though it is ignored as an
        /// element. When it is false the matching value element is left out.
        /// </summary>
        [XmlIgnore] public bool rootCategoryIdSpecified { get; set; }
        /// <summary>
        /// depth uses the same rule. For example, depth = 2 sends &lt;depth&gt;2&lt;/depth&gt;,
        /// while leaving it unset sends nothing.
        /// </summary>
        public int depth { get => _depth; set { _depth = value; depthSpecified = true; } }
        private int _depth;
        [XmlIgnore] public bool depthSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.CategoryManagement)]
    public partial class CatalogCategoryManagementV1GetTreeResponse
    {
        /// <summary>
        /// result is the root node, and the rest of the tree hangs off it through childrenData.
        /// </summary>
        public CatalogDataCategoryTreeInterface result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.CategoryManagement)]
    public partial class CatalogDataCategoryTreeInterface
    {
        /// <summary>
        /// These value members have no Specified flag. When deserializing, any element missing from
        /// the reply leaves the default 0 or false.
        /// </summary>
        public int id { get; set; }
        public int parentId { get; set; }
        public string name { get; set; }
        public bool isActive { get; set; }
        public int position { get; set; }
        public int level { get; set; }
        public int productCount { get; set; }
        /// <summary>
        /// The node type is recursive. For root 2 with children 3 and 4, result.id is 2, and
        /// result.childrenData[0].id and result.childrenData[1].id are 3 and 4, each read from an
        /// item element. When the reply has no childrenData element, the property stays null rather
        /// than empty, so check it before walking the tree.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public CatalogDataCategoryTreeInterface[] childrenData { get; set; }
    }

    /// <summary>
    /// Category repository: create or update, delete.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.CategoryRepository, ConfigurationName = "catalogCategoryRepositoryV1PortType")]
    public interface catalogCategoryRepositoryV1PortType
    {
        /// <summary>
        /// Save serves both create and update. Which one happens depends on what the category DTO
        /// carries, so see idSpecified below.
        /// </summary>
        [OperationContract(Action = "catalogCategoryRepositoryV1Save", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogCategoryRepositoryV1SaveResponse1 catalogCategoryRepositoryV1Save(catalogCategoryRepositoryV1SaveRequest1 request);

        /// <summary>
        /// Delete takes only the numeric id and returns a bool result.
        /// </summary>
        [OperationContract(Action = "catalogCategoryRepositoryV1DeleteByIdentifier", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogCategoryRepositoryV1DeleteByIdentifierResponse1 catalogCategoryRepositoryV1DeleteByIdentifier(catalogCategoryRepositoryV1DeleteByIdentifierRequest1 request);
    }

    public partial class catalogCategoryRepositoryV1PortTypeClient : MagentoClientBase<catalogCategoryRepositoryV1PortType>, catalogCategoryRepositoryV1PortType
    {
        public catalogCategoryRepositoryV1PortTypeClient()
        {
        }

        public catalogCategoryRepositoryV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This and the delete member below follow the same Invoke pattern as the tree client.
        /// </summary>
        catalogCategoryRepositoryV1SaveResponse1 catalogCategoryRepositoryV1PortType.catalogCategoryRepositoryV1Save(catalogCategoryRepositoryV1SaveRequest1 request) => Invoke(channel => channel.catalogCategoryRepositoryV1Save(request));

        /// <summary>
        /// Returns the saved category as the server sends it back, including members the request
        /// left out.
        /// </summary>
        public CatalogCategoryRepositoryV1SaveResponse catalogCategoryRepositoryV1Save(CatalogCategoryRepositoryV1SaveRequest catalogCategoryRepositoryV1SaveRequest) =>
            ((catalogCategoryRepositoryV1PortType)this).catalogCategoryRepositoryV1Save(new catalogCategoryRepositoryV1SaveRequest1(catalogCategoryRepositoryV1SaveRequest)).catalogCategoryRepositoryV1SaveResponse;

        catalogCategoryRepositoryV1DeleteByIdentifierResponse1 catalogCategoryRepositoryV1PortType.catalogCategoryRepositoryV1DeleteByIdentifier(catalogCategoryRepositoryV1DeleteByIdentifierRequest1 request) => Invoke(channel => channel.catalogCategoryRepositoryV1DeleteByIdentifier(request));

        /// <summary>
        /// Unwraps the bool result of the delete call.
        /// </summary>
        public CatalogCategoryRepositoryV1DeleteByIdentifierResponse catalogCategoryRepositoryV1DeleteByIdentifier(CatalogCategoryRepositoryV1DeleteByIdentifierRequest catalogCategoryRepositoryV1DeleteByIdentifierRequest) =>
            ((catalogCategoryRepositoryV1PortType)this).catalogCategoryRepositoryV1DeleteByIdentifier(new catalogCategoryRepositoryV1DeleteByIdentifierRequest1(catalogCategoryRepositoryV1DeleteByIdentifierRequest)).catalogCategoryRepositoryV1DeleteByIdentifierResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogCategoryRepositoryV1SaveRequest1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.CategoryRepository, Order = 0)]
        public CatalogCategoryRepositoryV1SaveRequest catalogCategoryRepositoryV1SaveRequest;

        public catalogCategoryRepositoryV1SaveRequest1() { }

        public catalogCategoryRepositoryV1SaveRequest1(CatalogCategoryRepositoryV1SaveRequest catalogCategoryRepositoryV1SaveRequest) { this.catalogCategoryRepositoryV1SaveRequest = catalogCategoryRepositoryV1SaveRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogCategoryRepositoryV1SaveResponse1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.CategoryRepository, Order = 0)]
        public CatalogCategoryRepositoryV1SaveResponse catalogCategoryRepositoryV1SaveResponse;

        public catalogCategoryRepositoryV1SaveResponse1() { }

        public catalogCategoryRepositoryV1SaveResponse1(CatalogCategoryRepositoryV1SaveResponse catalogCategoryRepositoryV1SaveResponse) { this.catalogCategoryRepositoryV1SaveResponse = catalogCategoryRepositoryV1SaveResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogCategoryRepositoryV1DeleteByIdentifierRequest1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.CategoryRepository, Order = 0)]
        public CatalogCategoryRepositoryV1DeleteByIdentifierRequest catalogCategoryRepositoryV1DeleteByIdentifierRequest;

        public catalogCategoryRepositoryV1DeleteByIdentifierRequest1() { }

        public catalogCategoryRepositoryV1DeleteByIdentifierRequest1(CatalogCategoryRepositoryV1DeleteByIdentifierRequest catalogCategoryRepositoryV1DeleteByIdentifierRequest) { this.catalogCategoryRepositoryV1DeleteByIdentifierRequest = catalogCategoryRepositoryV1DeleteByIdentifierRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogCategoryRepositoryV1DeleteByIdentifierResponse1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.CategoryRepository, Order = 0)]
        public CatalogCategoryRepositoryV1DeleteByIdentifierResponse catalogCategoryRepositoryV1DeleteByIdentifierResponse;

        public catalogCategoryRepositoryV1DeleteByIdentifierResponse1() { }

        public catalogCategoryRepositoryV1DeleteByIdentifierResponse1(CatalogCategoryRepositoryV1DeleteByIdentifierResponse catalogCategoryRepositoryV1DeleteByIdentifierResponse) { this.catalogCategoryRepositoryV1DeleteByIdentifierResponse = catalogCategoryRepositoryV1DeleteByIdentifierResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.CategoryRepository)]
    public partial class CatalogCategoryRepositoryV1SaveRequest
    {
        public CatalogDataCategoryInterface category { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.CategoryRepository)]
    public partial class CatalogCategoryRepositoryV1SaveResponse
    {
        public CatalogDataCategoryInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.CategoryRepository)]
    public partial class CatalogCategoryRepositoryV1DeleteByIdentifierRequest
    {
        /// <summary>
        /// categoryId has no Specified flag, so it is always written, even as 0.
        /// </summary>
        public int categoryId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.CategoryRepository)]
    public partial class CatalogCategoryRepositoryV1DeleteByIdentifierResponse
    {
        /// <summary>
        /// result is left false when the element is missing from the reply.
        /// </summary>
        public bool result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.CategoryRepository)]
    public partial class CatalogDataCategoryInterface
    {
        /// <summary>
        /// For a new category, leave id unassigned so idSpecified stays false and no id element is
        /// sent. Setting id, even to 0, sends it.
        /// </summary>
        public int id { get => _id; set { _id = value; idSpecified = true; } }
        private int _id;
        /// <summary>
        /// Callers can also clear this flag after assigning id, which drops the element again while
        /// keeping the stored value.
        /// </summary>
        [XmlIgnore] public bool idSpecified { get; set; }
        public int parentId { get => _parentId; set { _parentId = value; parentIdSpecified = true; } }
        private int _parentId;
        [XmlIgnore] public bool parentIdSpecified { get; set; }
        /// <summary>
        /// The string members have no flag. A null string is simply not written, and an empty
        /// string is written as an empty element.
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// isActive false is sent only when it has been assigned. An untouched instance omits it
        /// rather than sending false.
        /// </summary>
        public bool isActive { get => _isActive; set { _isActive = value; isActiveSpecified = true; } }
        private bool _isActive;
        [XmlIgnore] public bool isActiveSpecified { get; set; }
        public int position { get => _position; set { _position = value; positionSpecified = true; } }
        private int _position;
        [XmlIgnore] public bool positionSpecified { get; set; }
        /// <summary>
        /// level goes out only when assigned, using the same flag rule as the members above.
        /// </summary>
        public int level { get => _level; set { _level = value; levelSpecified = true; } }
        private int _level;
        [XmlIgnore] public bool levelSpecified { get; set; }
        /// <summary>
        /// children is a plain string here and not a nested list of nodes, unlike childrenData in
        /// the tree type.
        /// </summary>
        public string children { get; set; }
        public string createdAt { get; set; }
        public string updatedAt { get; set; }
        public string path { get; set; }
        /// <summary>
        /// A null array omits the availableSortBy element entirely. Each entry is written as its
        /// own item element inside it.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public string[] availableSortBy { get; set; }
        /// <summary>
        /// includeInMenu also uses the flag pair, so assigning false explicitly sends false.
        /// </summary>
        public bool includeInMenu { get => _includeInMenu; set { _includeInMenu = value; includeInMenuSpecified = true; } }
        private bool _includeInMenu;
        [XmlIgnore] public bool includeInMenuSpecified { get; set; }
        /// <summary>
        /// customAttributes uses the same container and item layout. Its element type comes from
        /// the framework namespace types.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public FrameworkAttributeInterface[] customAttributes { get; set; }
    }
}
