/*
 * Sends the Magento SOAP calls for attribute sets, attribute groups and product attributes. They
 * list and create sets, list and save groups, and get, list, save and delete attributes, and one
 * call assigns an attribute to a group of a set. Each client's public method wraps the request DTO
 * in its <op>Request1 message and calls the explicit port-type member, which runs the channel call
 * through the base class's Invoke. It then returns the DTO from the <op>Response1 body. List calls
 * take a searchCriteria and return a search result holding an item array, that criteria and a
 * totalCount. Ids pass between services: a set's attributeSetId places a group, and the group id,
 * set id and attribute code together make an assignment.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// Magento SOAP: attribute sets, attribute groups, product attributes and their assignment.
// Shapes follow the service contracts: one port type per service with the operations the jobs
// call, unwrapped message contracts <op>Request1/<op>Response1 whose body element is <op>Request or
// <op>Response, and DTOs whose arrays are written as <name><item>...</item></name>. An optional value
// member is sent only when its xxxSpecified flag is set; assigning the value sets the flag. On the
// wire every element is in the service namespace (see MagentoSoapFormatter).
namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Attribute set repository (endpoint shared with the attribute set management).
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.AttributeSets, ConfigurationName = "catalogAttributeSetRepositoryV1PortType")]
    public interface catalogAttributeSetRepositoryV1PortType
    {
        /// <summary>
        /// Lists attribute sets that match the criteria in the request. ReplyAction "*" accepts the
        /// reply whatever its action.
        /// </summary>
        [OperationContract(Action = "catalogAttributeSetRepositoryV1GetList", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogAttributeSetRepositoryV1GetListResponse1 catalogAttributeSetRepositoryV1GetList(catalogAttributeSetRepositoryV1GetListRequest1 request);
    }

    public partial class catalogAttributeSetRepositoryV1PortTypeClient : MagentoClientBase<catalogAttributeSetRepositoryV1PortType>, catalogAttributeSetRepositoryV1PortType
    {
        public catalogAttributeSetRepositoryV1PortTypeClient()
        {
        }

        public catalogAttributeSetRepositoryV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Runs the channel call through the base class's Invoke; callers use the public overload
        /// below.
        /// </summary>
        catalogAttributeSetRepositoryV1GetListResponse1 catalogAttributeSetRepositoryV1PortType.catalogAttributeSetRepositoryV1GetList(catalogAttributeSetRepositoryV1GetListRequest1 request) => Invoke(channel => channel.catalogAttributeSetRepositoryV1GetList(request));

        /// <summary>
        /// The cast to the port type is needed because the member above is an explicit
        /// implementation. The method wraps the request and unwraps the reply DTO.
        /// </summary>
        public CatalogAttributeSetRepositoryV1GetListResponse catalogAttributeSetRepositoryV1GetList(CatalogAttributeSetRepositoryV1GetListRequest catalogAttributeSetRepositoryV1GetListRequest) =>
            ((catalogAttributeSetRepositoryV1PortType)this).catalogAttributeSetRepositoryV1GetList(new catalogAttributeSetRepositoryV1GetListRequest1(catalogAttributeSetRepositoryV1GetListRequest)).catalogAttributeSetRepositoryV1GetListResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogAttributeSetRepositoryV1GetListRequest1
    {
        /// <summary>
        /// With IsWrapped false, this DTO sits directly under the SOAP body, named after this field
        /// in the attribute sets namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeSets, Order = 0)]
        public CatalogAttributeSetRepositoryV1GetListRequest catalogAttributeSetRepositoryV1GetListRequest;

        public catalogAttributeSetRepositoryV1GetListRequest1() { }

        public catalogAttributeSetRepositoryV1GetListRequest1(CatalogAttributeSetRepositoryV1GetListRequest catalogAttributeSetRepositoryV1GetListRequest) { this.catalogAttributeSetRepositoryV1GetListRequest = catalogAttributeSetRepositoryV1GetListRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogAttributeSetRepositoryV1GetListResponse1
    {
        /// <summary>
        /// The reply's body element is matched to this field by name and namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeSets, Order = 0)]
        public CatalogAttributeSetRepositoryV1GetListResponse catalogAttributeSetRepositoryV1GetListResponse;

        public catalogAttributeSetRepositoryV1GetListResponse1() { }

        public catalogAttributeSetRepositoryV1GetListResponse1(CatalogAttributeSetRepositoryV1GetListResponse catalogAttributeSetRepositoryV1GetListResponse) { this.catalogAttributeSetRepositoryV1GetListResponse = catalogAttributeSetRepositoryV1GetListResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeSets)]
    public partial class CatalogAttributeSetRepositoryV1GetListRequest
    {
        /// <summary>
        /// The criteria go out as a searchCriteria element, and a null value leaves the element out
        /// of the request.
        /// </summary>
        public FrameworkSearchCriteriaInterface searchCriteria { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeSets)]
    public partial class CatalogAttributeSetRepositoryV1GetListResponse
    {
        /// <summary>
        /// The search result of sets; it holds the items array and the count.
        /// </summary>
        public EavDataAttributeSetSearchResultsInterface result { get; set; }
    }

    /// <summary>
    /// Creates an attribute set from a skeleton set.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.AttributeSetManagement, ConfigurationName = "catalogAttributeSetManagementV1PortType")]
    public interface catalogAttributeSetManagementV1PortType
    {
        /// <summary>
        /// Creates a new attribute set from the set given in the request and a skeleton set id.
        /// </summary>
        [OperationContract(Action = "catalogAttributeSetManagementV1Create", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogAttributeSetManagementV1CreateResponse1 catalogAttributeSetManagementV1Create(catalogAttributeSetManagementV1CreateRequest1 request);
    }

    public partial class catalogAttributeSetManagementV1PortTypeClient : MagentoClientBase<catalogAttributeSetManagementV1PortType>, catalogAttributeSetManagementV1PortType
    {
        public catalogAttributeSetManagementV1PortTypeClient()
        {
        }

        public catalogAttributeSetManagementV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Same Invoke route as every other client.
        /// </summary>
        catalogAttributeSetManagementV1CreateResponse1 catalogAttributeSetManagementV1PortType.catalogAttributeSetManagementV1Create(catalogAttributeSetManagementV1CreateRequest1 request) => Invoke(channel => channel.catalogAttributeSetManagementV1Create(request));

        /// <summary>
        /// Wraps the create request and returns the DTO holding the created set.
        /// </summary>
        public CatalogAttributeSetManagementV1CreateResponse catalogAttributeSetManagementV1Create(CatalogAttributeSetManagementV1CreateRequest catalogAttributeSetManagementV1CreateRequest) =>
            ((catalogAttributeSetManagementV1PortType)this).catalogAttributeSetManagementV1Create(new catalogAttributeSetManagementV1CreateRequest1(catalogAttributeSetManagementV1CreateRequest)).catalogAttributeSetManagementV1CreateResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogAttributeSetManagementV1CreateRequest1
    {
        /// <summary>
        /// The body element is named after this field in the set management namespace, which
        /// differs from the repository's namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeSetManagement, Order = 0)]
        public CatalogAttributeSetManagementV1CreateRequest catalogAttributeSetManagementV1CreateRequest;

        public catalogAttributeSetManagementV1CreateRequest1() { }

        public catalogAttributeSetManagementV1CreateRequest1(CatalogAttributeSetManagementV1CreateRequest catalogAttributeSetManagementV1CreateRequest) { this.catalogAttributeSetManagementV1CreateRequest = catalogAttributeSetManagementV1CreateRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogAttributeSetManagementV1CreateResponse1
    {
        /// <summary>
        /// The reply's body element is read into this field by its name in the set management
        /// namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeSetManagement, Order = 0)]
        public CatalogAttributeSetManagementV1CreateResponse catalogAttributeSetManagementV1CreateResponse;

        public catalogAttributeSetManagementV1CreateResponse1() { }

        public catalogAttributeSetManagementV1CreateResponse1(CatalogAttributeSetManagementV1CreateResponse catalogAttributeSetManagementV1CreateResponse) { this.catalogAttributeSetManagementV1CreateResponse = catalogAttributeSetManagementV1CreateResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeSetManagement)]
    public partial class CatalogAttributeSetManagementV1CreateRequest
    {
        /// <summary>
        /// The set to create. An attributeSetId that was never assigned keeps its Specified flag
        /// false, so no id element is sent for a new set.
        /// </summary>
        public EavDataAttributeSetInterface attributeSet { get; set; }
        /// <summary>
        /// An int with no flag, so it is always sent; an unset skeletonId goes out as 0.
        /// </summary>
        public int skeletonId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeSetManagement)]
    public partial class CatalogAttributeSetManagementV1CreateResponse
    {
        /// <summary>
        /// The created set as the shop returns it. An id the reply carries arrives through the
        /// setter, which also sets attributeSetIdSpecified.
        /// </summary>
        public EavDataAttributeSetInterface result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.AttributeSets)]
    public partial class EavDataAttributeSetSearchResultsInterface
    {
        /// <summary>
        /// Read from &lt;items&gt;&lt;item&gt;…&lt;/item&gt;&lt;/items&gt;. A reply without the
        /// items element leaves the array null, while an empty items element gives an empty array.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public EavDataAttributeSetInterface[] items { get; set; }
        /// <summary>
        /// Echo of the criteria the list was run with.
        /// </summary>
        public FrameworkSearchCriteriaInterface searchCriteria { get; set; }
        /// <summary>
        /// The setter sets totalCountSpecified, so a count of 0 that the reply actually gave can be
        /// told from a missing count, which also reads 0.
        /// </summary>
        public int totalCount { get => _totalCount; set { _totalCount = value; totalCountSpecified = true; } }
        private int _totalCount;
        [XmlIgnore] public bool totalCountSpecified { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.AttributeSets)]
    public partial class EavDataAttributeSetInterface
    {
        /// <summary>
        /// Sent only once assigned. Reading a reply that carries the id sets the flag through the
        /// setter.
        /// </summary>
        public int attributeSetId { get => _attributeSetId; set { _attributeSetId = value; attributeSetIdSpecified = true; } }
        private int _attributeSetId;
        [XmlIgnore] public bool attributeSetIdSpecified { get; set; }
        /// <summary>
        /// A null name is left out of the message.
        /// </summary>
        public string attributeSetName { get; set; }
        /// <summary>
        /// sortOrder has no Specified flag, so it is always written and is 0 unless set.
        /// </summary>
        public int sortOrder { get; set; }
        /// <summary>
        /// Follows the same flag rule as attributeSetId: it is sent only after assignment.
        /// </summary>
        public int entityTypeId { get => _entityTypeId; set { _entityTypeId = value; entityTypeIdSpecified = true; } }
        private int _entityTypeId;
        [XmlIgnore] public bool entityTypeIdSpecified { get; set; }
        /// <summary>
        /// The extension type declares no members, so a set value is written as an empty element
        /// and null leaves it out.
        /// </summary>
        public EavDataAttributeSetExtensionInterface extensionAttributes { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.AttributeSets)]
    public partial class EavDataAttributeSetExtensionInterface
    {
    }

    /// <summary>
    /// Attribute groups inside attribute sets.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.AttributeGroups, ConfigurationName = "catalogProductAttributeGroupRepositoryV1PortType")]
    public interface catalogProductAttributeGroupRepositoryV1PortType
    {
        /// <summary>
        /// Lists the attribute groups that match the criteria, for example those of one attribute
        /// set.
        /// </summary>
        [OperationContract(Action = "catalogProductAttributeGroupRepositoryV1GetList", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductAttributeGroupRepositoryV1GetListResponse1 catalogProductAttributeGroupRepositoryV1GetList(catalogProductAttributeGroupRepositoryV1GetListRequest1 request);

        /// <summary>
        /// Saves the group given in the request and returns it as stored.
        /// </summary>
        [OperationContract(Action = "catalogProductAttributeGroupRepositoryV1Save", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductAttributeGroupRepositoryV1SaveResponse1 catalogProductAttributeGroupRepositoryV1Save(catalogProductAttributeGroupRepositoryV1SaveRequest1 request);
    }

    public partial class catalogProductAttributeGroupRepositoryV1PortTypeClient : MagentoClientBase<catalogProductAttributeGroupRepositoryV1PortType>, catalogProductAttributeGroupRepositoryV1PortType
    {
        public catalogProductAttributeGroupRepositoryV1PortTypeClient()
        {
        }

        public catalogProductAttributeGroupRepositoryV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// The GetList call goes through the base class's Invoke.
        /// </summary>
        catalogProductAttributeGroupRepositoryV1GetListResponse1 catalogProductAttributeGroupRepositoryV1PortType.catalogProductAttributeGroupRepositoryV1GetList(catalogProductAttributeGroupRepositoryV1GetListRequest1 request) => Invoke(channel => channel.catalogProductAttributeGroupRepositoryV1GetList(request));

        /// <summary>
        /// Public list method: it wraps the criteria request and returns the group search result.
        /// </summary>
        public CatalogProductAttributeGroupRepositoryV1GetListResponse catalogProductAttributeGroupRepositoryV1GetList(CatalogProductAttributeGroupRepositoryV1GetListRequest catalogProductAttributeGroupRepositoryV1GetListRequest) =>
            ((catalogProductAttributeGroupRepositoryV1PortType)this).catalogProductAttributeGroupRepositoryV1GetList(new catalogProductAttributeGroupRepositoryV1GetListRequest1(catalogProductAttributeGroupRepositoryV1GetListRequest)).catalogProductAttributeGroupRepositoryV1GetListResponse;

        /// <summary>
        /// The Save call goes through the same Invoke route.
        /// </summary>
        catalogProductAttributeGroupRepositoryV1SaveResponse1 catalogProductAttributeGroupRepositoryV1PortType.catalogProductAttributeGroupRepositoryV1Save(catalogProductAttributeGroupRepositoryV1SaveRequest1 request) => Invoke(channel => channel.catalogProductAttributeGroupRepositoryV1Save(request));

        /// <summary>
        /// Public save method: it wraps the group and returns the saved group DTO.
        /// </summary>
        public CatalogProductAttributeGroupRepositoryV1SaveResponse catalogProductAttributeGroupRepositoryV1Save(CatalogProductAttributeGroupRepositoryV1SaveRequest catalogProductAttributeGroupRepositoryV1SaveRequest) =>
            ((catalogProductAttributeGroupRepositoryV1PortType)this).catalogProductAttributeGroupRepositoryV1Save(new catalogProductAttributeGroupRepositoryV1SaveRequest1(catalogProductAttributeGroupRepositoryV1SaveRequest)).catalogProductAttributeGroupRepositoryV1SaveResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeGroupRepositoryV1GetListRequest1
    {
        /// <summary>
        /// The body element is named after this field in the attribute groups namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeGroups, Order = 0)]
        public CatalogProductAttributeGroupRepositoryV1GetListRequest catalogProductAttributeGroupRepositoryV1GetListRequest;

        public catalogProductAttributeGroupRepositoryV1GetListRequest1() { }

        public catalogProductAttributeGroupRepositoryV1GetListRequest1(CatalogProductAttributeGroupRepositoryV1GetListRequest catalogProductAttributeGroupRepositoryV1GetListRequest) { this.catalogProductAttributeGroupRepositoryV1GetListRequest = catalogProductAttributeGroupRepositoryV1GetListRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeGroupRepositoryV1GetListResponse1
    {
        /// <summary>
        /// The list reply must carry an element of this name in the attribute groups namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeGroups, Order = 0)]
        public CatalogProductAttributeGroupRepositoryV1GetListResponse catalogProductAttributeGroupRepositoryV1GetListResponse;

        public catalogProductAttributeGroupRepositoryV1GetListResponse1() { }

        public catalogProductAttributeGroupRepositoryV1GetListResponse1(CatalogProductAttributeGroupRepositoryV1GetListResponse catalogProductAttributeGroupRepositoryV1GetListResponse) { this.catalogProductAttributeGroupRepositoryV1GetListResponse = catalogProductAttributeGroupRepositoryV1GetListResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeGroupRepositoryV1SaveRequest1
    {
        /// <summary>
        /// The save request is written under the SOAP body as an element named after this field.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeGroups, Order = 0)]
        public CatalogProductAttributeGroupRepositoryV1SaveRequest catalogProductAttributeGroupRepositoryV1SaveRequest;

        public catalogProductAttributeGroupRepositoryV1SaveRequest1() { }

        public catalogProductAttributeGroupRepositoryV1SaveRequest1(CatalogProductAttributeGroupRepositoryV1SaveRequest catalogProductAttributeGroupRepositoryV1SaveRequest) { this.catalogProductAttributeGroupRepositoryV1SaveRequest = catalogProductAttributeGroupRepositoryV1SaveRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeGroupRepositoryV1SaveResponse1
    {
        /// <summary>
        /// The save reply is bound to this field by element name and namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeGroups, Order = 0)]
        public CatalogProductAttributeGroupRepositoryV1SaveResponse catalogProductAttributeGroupRepositoryV1SaveResponse;

        public catalogProductAttributeGroupRepositoryV1SaveResponse1() { }

        public catalogProductAttributeGroupRepositoryV1SaveResponse1(CatalogProductAttributeGroupRepositoryV1SaveResponse catalogProductAttributeGroupRepositoryV1SaveResponse) { this.catalogProductAttributeGroupRepositoryV1SaveResponse = catalogProductAttributeGroupRepositoryV1SaveResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeGroups)]
    public partial class CatalogProductAttributeGroupRepositoryV1GetListRequest
    {
        /// <summary>
        /// Group search criteria; a null value leaves the element out.
        /// </summary>
        public FrameworkSearchCriteriaInterface searchCriteria { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeGroups)]
    public partial class CatalogProductAttributeGroupRepositoryV1GetListResponse
    {
        /// <summary>
        /// The group search result, with its items and totalCount.
        /// </summary>
        public EavDataAttributeGroupSearchResultsInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeGroups)]
    public partial class CatalogProductAttributeGroupRepositoryV1SaveRequest
    {
        /// <summary>
        /// The group to save; it goes out under the element name group.
        /// </summary>
        public EavDataAttributeGroupInterface group { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeGroups)]
    public partial class CatalogProductAttributeGroupRepositoryV1SaveResponse
    {
        /// <summary>
        /// The group as the shop stored it.
        /// </summary>
        public EavDataAttributeGroupInterface result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.AttributeGroups)]
    public partial class EavDataAttributeGroupSearchResultsInterface
    {
        /// <summary>
        /// Groups arrive as an item array, which is null when the reply has no items element.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public EavDataAttributeGroupInterface[] items { get; set; }
        public FrameworkSearchCriteriaInterface searchCriteria { get; set; }
        /// <summary>
        /// totalCountSpecified separates a count the reply gave from one it left out.
        /// </summary>
        public int totalCount { get => _totalCount; set { _totalCount = value; totalCountSpecified = true; } }
        private int _totalCount;
        [XmlIgnore] public bool totalCountSpecified { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.AttributeGroups)]
    public partial class EavDataAttributeGroupInterface
    {
        /// <summary>
        /// This id is text here, while the assign request takes attributeGroupId as an int, so the
        /// value must be converted before it can be used in an assignment.
        /// </summary>
        public string attributeGroupId { get; set; }
        /// <summary>
        /// Display name of the group; a null value is left out.
        /// </summary>
        public string attributeGroupName { get; set; }
        /// <summary>
        /// The set the group belongs to. It is sent only once assigned, so leaving it unset sends
        /// no set id at all.
        /// </summary>
        public int attributeSetId { get => _attributeSetId; set { _attributeSetId = value; attributeSetIdSpecified = true; } }
        private int _attributeSetId;
        [XmlIgnore] public bool attributeSetIdSpecified { get; set; }
    }

    /// <summary>
    /// Product attribute repository (shared endpoint).
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.Catalog, ConfigurationName = "catalogProductAttributeRepositoryV1PortType")]
    public interface catalogProductAttributeRepositoryV1PortType
    {
        /// <summary>
        /// Gets one product attribute by its code.
        /// </summary>
        [OperationContract(Action = "catalogProductAttributeRepositoryV1Get", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductAttributeRepositoryV1GetResponse1 catalogProductAttributeRepositoryV1Get(catalogProductAttributeRepositoryV1GetRequest1 request);

        /// <summary>
        /// Lists the product attributes that match the criteria.
        /// </summary>
        [OperationContract(Action = "catalogProductAttributeRepositoryV1GetList", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductAttributeRepositoryV1GetListResponse1 catalogProductAttributeRepositoryV1GetList(catalogProductAttributeRepositoryV1GetListRequest1 request);

        /// <summary>
        /// Saves the attribute given in the request.
        /// </summary>
        [OperationContract(Action = "catalogProductAttributeRepositoryV1Save", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductAttributeRepositoryV1SaveResponse1 catalogProductAttributeRepositoryV1Save(catalogProductAttributeRepositoryV1SaveRequest1 request);

        /// <summary>
        /// Deletes the attribute whose code the request carries.
        /// </summary>
        [OperationContract(Action = "catalogProductAttributeRepositoryV1DeleteById", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductAttributeRepositoryV1DeleteByIdResponse1 catalogProductAttributeRepositoryV1DeleteById(catalogProductAttributeRepositoryV1DeleteByIdRequest1 request);
    }

    public partial class catalogProductAttributeRepositoryV1PortTypeClient : MagentoClientBase<catalogProductAttributeRepositoryV1PortType>, catalogProductAttributeRepositoryV1PortType
    {
        public catalogProductAttributeRepositoryV1PortTypeClient()
        {
        }

        public catalogProductAttributeRepositoryV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Get goes through the base class's Invoke.
        /// </summary>
        catalogProductAttributeRepositoryV1GetResponse1 catalogProductAttributeRepositoryV1PortType.catalogProductAttributeRepositoryV1Get(catalogProductAttributeRepositoryV1GetRequest1 request) => Invoke(channel => channel.catalogProductAttributeRepositoryV1Get(request));

        /// <summary>
        /// Public get method: it wraps the code request and returns the attribute DTO.
        /// </summary>
        public CatalogProductAttributeRepositoryV1GetResponse catalogProductAttributeRepositoryV1Get(CatalogProductAttributeRepositoryV1GetRequest catalogProductAttributeRepositoryV1GetRequest) =>
            ((catalogProductAttributeRepositoryV1PortType)this).catalogProductAttributeRepositoryV1Get(new catalogProductAttributeRepositoryV1GetRequest1(catalogProductAttributeRepositoryV1GetRequest)).catalogProductAttributeRepositoryV1GetResponse;

        /// <summary>
        /// GetList goes through the same route.
        /// </summary>
        catalogProductAttributeRepositoryV1GetListResponse1 catalogProductAttributeRepositoryV1PortType.catalogProductAttributeRepositoryV1GetList(catalogProductAttributeRepositoryV1GetListRequest1 request) => Invoke(channel => channel.catalogProductAttributeRepositoryV1GetList(request));

        /// <summary>
        /// Public list method: it wraps the criteria and returns the attribute search result.
        /// </summary>
        public CatalogProductAttributeRepositoryV1GetListResponse catalogProductAttributeRepositoryV1GetList(CatalogProductAttributeRepositoryV1GetListRequest catalogProductAttributeRepositoryV1GetListRequest) =>
            ((catalogProductAttributeRepositoryV1PortType)this).catalogProductAttributeRepositoryV1GetList(new catalogProductAttributeRepositoryV1GetListRequest1(catalogProductAttributeRepositoryV1GetListRequest)).catalogProductAttributeRepositoryV1GetListResponse;

        /// <summary>
        /// Save goes through the same route.
        /// </summary>
        catalogProductAttributeRepositoryV1SaveResponse1 catalogProductAttributeRepositoryV1PortType.catalogProductAttributeRepositoryV1Save(catalogProductAttributeRepositoryV1SaveRequest1 request) => Invoke(channel => channel.catalogProductAttributeRepositoryV1Save(request));

        /// <summary>
        /// Public save method: it wraps the attribute and returns it as the shop stored it.
        /// </summary>
        public CatalogProductAttributeRepositoryV1SaveResponse catalogProductAttributeRepositoryV1Save(CatalogProductAttributeRepositoryV1SaveRequest catalogProductAttributeRepositoryV1SaveRequest) =>
            ((catalogProductAttributeRepositoryV1PortType)this).catalogProductAttributeRepositoryV1Save(new catalogProductAttributeRepositoryV1SaveRequest1(catalogProductAttributeRepositoryV1SaveRequest)).catalogProductAttributeRepositoryV1SaveResponse;

        /// <summary>
        /// DeleteById goes through the same route.
        /// </summary>
        catalogProductAttributeRepositoryV1DeleteByIdResponse1 catalogProductAttributeRepositoryV1PortType.catalogProductAttributeRepositoryV1DeleteById(catalogProductAttributeRepositoryV1DeleteByIdRequest1 request) => Invoke(channel => channel.catalogProductAttributeRepositoryV1DeleteById(request));

        /// <summary>
        /// Public delete method: it wraps the code and returns the reply DTO holding the boolean
        /// result.
        /// </summary>
        public CatalogProductAttributeRepositoryV1DeleteByIdResponse catalogProductAttributeRepositoryV1DeleteById(CatalogProductAttributeRepositoryV1DeleteByIdRequest catalogProductAttributeRepositoryV1DeleteByIdRequest) =>
            ((catalogProductAttributeRepositoryV1PortType)this).catalogProductAttributeRepositoryV1DeleteById(new catalogProductAttributeRepositoryV1DeleteByIdRequest1(catalogProductAttributeRepositoryV1DeleteByIdRequest)).catalogProductAttributeRepositoryV1DeleteByIdResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeRepositoryV1GetRequest1
    {
        /// <summary>
        /// The body element is named after this field in the catalog namespace, as with every
        /// member of this port type.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductAttributeRepositoryV1GetRequest catalogProductAttributeRepositoryV1GetRequest;

        public catalogProductAttributeRepositoryV1GetRequest1() { }

        public catalogProductAttributeRepositoryV1GetRequest1(CatalogProductAttributeRepositoryV1GetRequest catalogProductAttributeRepositoryV1GetRequest) { this.catalogProductAttributeRepositoryV1GetRequest = catalogProductAttributeRepositoryV1GetRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeRepositoryV1GetResponse1
    {
        /// <summary>
        /// The reply body is read into this field by its name in the catalog namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductAttributeRepositoryV1GetResponse catalogProductAttributeRepositoryV1GetResponse;

        public catalogProductAttributeRepositoryV1GetResponse1() { }

        public catalogProductAttributeRepositoryV1GetResponse1(CatalogProductAttributeRepositoryV1GetResponse catalogProductAttributeRepositoryV1GetResponse) { this.catalogProductAttributeRepositoryV1GetResponse = catalogProductAttributeRepositoryV1GetResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeRepositoryV1GetListRequest1
    {
        /// <summary>
        /// The list request is written directly under the SOAP body under this field's name.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductAttributeRepositoryV1GetListRequest catalogProductAttributeRepositoryV1GetListRequest;

        public catalogProductAttributeRepositoryV1GetListRequest1() { }

        public catalogProductAttributeRepositoryV1GetListRequest1(CatalogProductAttributeRepositoryV1GetListRequest catalogProductAttributeRepositoryV1GetListRequest) { this.catalogProductAttributeRepositoryV1GetListRequest = catalogProductAttributeRepositoryV1GetListRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeRepositoryV1GetListResponse1
    {
        /// <summary>
        /// The list reply element is bound to this field by name and namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductAttributeRepositoryV1GetListResponse catalogProductAttributeRepositoryV1GetListResponse;

        public catalogProductAttributeRepositoryV1GetListResponse1() { }

        public catalogProductAttributeRepositoryV1GetListResponse1(CatalogProductAttributeRepositoryV1GetListResponse catalogProductAttributeRepositoryV1GetListResponse) { this.catalogProductAttributeRepositoryV1GetListResponse = catalogProductAttributeRepositoryV1GetListResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeRepositoryV1SaveRequest1
    {
        /// <summary>
        /// The save request element takes this field's name in the catalog namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductAttributeRepositoryV1SaveRequest catalogProductAttributeRepositoryV1SaveRequest;

        public catalogProductAttributeRepositoryV1SaveRequest1() { }

        public catalogProductAttributeRepositoryV1SaveRequest1(CatalogProductAttributeRepositoryV1SaveRequest catalogProductAttributeRepositoryV1SaveRequest) { this.catalogProductAttributeRepositoryV1SaveRequest = catalogProductAttributeRepositoryV1SaveRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeRepositoryV1SaveResponse1
    {
        /// <summary>
        /// The save reply element is bound to this field.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductAttributeRepositoryV1SaveResponse catalogProductAttributeRepositoryV1SaveResponse;

        public catalogProductAttributeRepositoryV1SaveResponse1() { }

        public catalogProductAttributeRepositoryV1SaveResponse1(CatalogProductAttributeRepositoryV1SaveResponse catalogProductAttributeRepositoryV1SaveResponse) { this.catalogProductAttributeRepositoryV1SaveResponse = catalogProductAttributeRepositoryV1SaveResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeRepositoryV1DeleteByIdRequest1
    {
        /// <summary>
        /// The delete request element takes this field's name.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductAttributeRepositoryV1DeleteByIdRequest catalogProductAttributeRepositoryV1DeleteByIdRequest;

        public catalogProductAttributeRepositoryV1DeleteByIdRequest1() { }

        public catalogProductAttributeRepositoryV1DeleteByIdRequest1(CatalogProductAttributeRepositoryV1DeleteByIdRequest catalogProductAttributeRepositoryV1DeleteByIdRequest) { this.catalogProductAttributeRepositoryV1DeleteByIdRequest = catalogProductAttributeRepositoryV1DeleteByIdRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeRepositoryV1DeleteByIdResponse1
    {
        /// <summary>
        /// The delete reply element is bound to this field.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductAttributeRepositoryV1DeleteByIdResponse catalogProductAttributeRepositoryV1DeleteByIdResponse;

        public catalogProductAttributeRepositoryV1DeleteByIdResponse1() { }

        public catalogProductAttributeRepositoryV1DeleteByIdResponse1(CatalogProductAttributeRepositoryV1DeleteByIdResponse catalogProductAttributeRepositoryV1DeleteByIdResponse) { this.catalogProductAttributeRepositoryV1DeleteByIdResponse = catalogProductAttributeRepositoryV1DeleteByIdResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductAttributeRepositoryV1GetRequest
    {
        /// <summary>
        /// The attribute's code selects which attribute to get; a null code is left out of the
        /// request.
        /// </summary>
        public string attributeCode { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductAttributeRepositoryV1GetResponse
    {
        /// <summary>
        /// The attribute that was found, with all its members as the reply gives them.
        /// </summary>
        public CatalogDataProductAttributeInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductAttributeRepositoryV1GetListRequest
    {
        /// <summary>
        /// Attribute search criteria; a null value leaves the element out.
        /// </summary>
        public FrameworkSearchCriteriaInterface searchCriteria { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductAttributeRepositoryV1GetListResponse
    {
        /// <summary>
        /// The attribute search result, with its items and count.
        /// </summary>
        public CatalogDataProductAttributeSearchResultsInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductAttributeRepositoryV1SaveRequest
    {
        /// <summary>
        /// The attribute to save. Optional value members, attributeId among them, are sent only if
        /// they were assigned, so a fresh DTO carries only what the caller set.
        /// </summary>
        public CatalogDataProductAttributeInterface attribute { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductAttributeRepositoryV1SaveResponse
    {
        /// <summary>
        /// The attribute as stored, including members the caller did not send.
        /// </summary>
        public CatalogDataProductAttributeInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductAttributeRepositoryV1DeleteByIdRequest
    {
        /// <summary>
        /// The attribute's code selects which attribute to delete.
        /// </summary>
        public string attributeCode { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductAttributeRepositoryV1DeleteByIdResponse
    {
        /// <summary>
        /// A bool with no Specified flag. A reply that lacks the element reads as false, the same
        /// as an explicit false.
        /// </summary>
        public bool result { get; set; }
    }

    /// <summary>
    /// Assigns an attribute to a group of an attribute set.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.AttributeManagement, ConfigurationName = "catalogProductAttributeManagementV1PortType")]
    public interface catalogProductAttributeManagementV1PortType
    {
        /// <summary>
        /// Places an attribute into a group of an attribute set, at a sort position.
        /// </summary>
        [OperationContract(Action = "catalogProductAttributeManagementV1Assign", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductAttributeManagementV1AssignResponse1 catalogProductAttributeManagementV1Assign(catalogProductAttributeManagementV1AssignRequest1 request);
    }

    public partial class catalogProductAttributeManagementV1PortTypeClient : MagentoClientBase<catalogProductAttributeManagementV1PortType>, catalogProductAttributeManagementV1PortType
    {
        public catalogProductAttributeManagementV1PortTypeClient()
        {
        }

        public catalogProductAttributeManagementV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// The Assign call goes through the base class's Invoke.
        /// </summary>
        catalogProductAttributeManagementV1AssignResponse1 catalogProductAttributeManagementV1PortType.catalogProductAttributeManagementV1Assign(catalogProductAttributeManagementV1AssignRequest1 request) => Invoke(channel => channel.catalogProductAttributeManagementV1Assign(request));

        /// <summary>
        /// Public assign method: it wraps the four values and returns the reply DTO with its int
        /// result.
        /// </summary>
        public CatalogProductAttributeManagementV1AssignResponse catalogProductAttributeManagementV1Assign(CatalogProductAttributeManagementV1AssignRequest catalogProductAttributeManagementV1AssignRequest) =>
            ((catalogProductAttributeManagementV1PortType)this).catalogProductAttributeManagementV1Assign(new catalogProductAttributeManagementV1AssignRequest1(catalogProductAttributeManagementV1AssignRequest)).catalogProductAttributeManagementV1AssignResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeManagementV1AssignRequest1
    {
        /// <summary>
        /// The body element is named after this field in the attribute management namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeManagement, Order = 0)]
        public CatalogProductAttributeManagementV1AssignRequest catalogProductAttributeManagementV1AssignRequest;

        public catalogProductAttributeManagementV1AssignRequest1() { }

        public catalogProductAttributeManagementV1AssignRequest1(CatalogProductAttributeManagementV1AssignRequest catalogProductAttributeManagementV1AssignRequest) { this.catalogProductAttributeManagementV1AssignRequest = catalogProductAttributeManagementV1AssignRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductAttributeManagementV1AssignResponse1
    {
        /// <summary>
        /// The reply element is bound to this field by name and that namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AttributeManagement, Order = 0)]
        public CatalogProductAttributeManagementV1AssignResponse catalogProductAttributeManagementV1AssignResponse;

        public catalogProductAttributeManagementV1AssignResponse1() { }

        public catalogProductAttributeManagementV1AssignResponse1(CatalogProductAttributeManagementV1AssignResponse catalogProductAttributeManagementV1AssignResponse) { this.catalogProductAttributeManagementV1AssignResponse = catalogProductAttributeManagementV1AssignResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeManagement)]
    public partial class CatalogProductAttributeManagementV1AssignRequest
    {
        /// <summary>
        /// None of the three ints here has a Specified flag, so each is always written. An unset
        /// set id, group id or sortOrder goes out as 0; for example, a request that sets only the
        /// code sends 0 for the other three.
        /// </summary>
        public int attributeSetId { get; set; }
        public int attributeGroupId { get; set; }
        /// <summary>
        /// The attribute's code; a null code is left out.
        /// </summary>
        public string attributeCode { get; set; }
        public int sortOrder { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AttributeManagement)]
    public partial class CatalogProductAttributeManagementV1AssignResponse
    {
        /// <summary>
        /// The int that comes back from the assignment; it reads 0 when the reply has no such
        /// element.
        /// </summary>
        public int result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogDataProductAttributeSearchResultsInterface
    {
        /// <summary>
        /// Attributes arrive as an item array, which is null when the reply has no items element.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public CatalogDataProductAttributeInterface[] items { get; set; }
        public FrameworkSearchCriteriaInterface searchCriteria { get; set; }
        /// <summary>
        /// totalCountSpecified is true only when the reply carried the count.
        /// </summary>
        public int totalCount { get => _totalCount; set { _totalCount = value; totalCountSpecified = true; } }
        private int _totalCount;
        [XmlIgnore] public bool totalCountSpecified { get; set; }
    }

    /// <summary>
    /// Product attribute (feature definition) as sent by the Integrator (Magento_AttributeDefs_Upload);
    /// the string members hold the shop's string-typed flags ("0"/"1").
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogDataProductAttributeInterface
    {
        /// <summary>
        /// Each bool or int member from here on comes with a Specified flag that its setter turns
        /// on. A fresh DTO therefore sends none of them, while one with isWysiwygEnabled set to
        /// false sends an explicit false.
        /// </summary>
        public bool isWysiwygEnabled { get => _isWysiwygEnabled; set { _isWysiwygEnabled = value; isWysiwygEnabledSpecified = true; } }
        private bool _isWysiwygEnabled;
        [XmlIgnore] public bool isWysiwygEnabledSpecified { get; set; }
        public bool isHtmlAllowedOnFront { get => _isHtmlAllowedOnFront; set { _isHtmlAllowedOnFront = value; isHtmlAllowedOnFrontSpecified = true; } }
        private bool _isHtmlAllowedOnFront;
        [XmlIgnore] public bool isHtmlAllowedOnFrontSpecified { get; set; }
        public bool usedForSortBy { get => _usedForSortBy; set { _usedForSortBy = value; usedForSortBySpecified = true; } }
        private bool _usedForSortBy;
        [XmlIgnore] public bool usedForSortBySpecified { get; set; }
        public bool isFilterable { get => _isFilterable; set { _isFilterable = value; isFilterableSpecified = true; } }
        private bool _isFilterable;
        [XmlIgnore] public bool isFilterableSpecified { get; set; }
        public bool isFilterableInSearch { get => _isFilterableInSearch; set { _isFilterableInSearch = value; isFilterableInSearchSpecified = true; } }
        private bool _isFilterableInSearch;
        [XmlIgnore] public bool isFilterableInSearchSpecified { get; set; }
        public bool isUsedInGrid { get => _isUsedInGrid; set { _isUsedInGrid = value; isUsedInGridSpecified = true; } }
        private bool _isUsedInGrid;
        [XmlIgnore] public bool isUsedInGridSpecified { get; set; }
        public bool isVisibleInGrid { get => _isVisibleInGrid; set { _isVisibleInGrid = value; isVisibleInGridSpecified = true; } }
        private bool _isVisibleInGrid;
        [XmlIgnore] public bool isVisibleInGridSpecified { get; set; }
        public bool isFilterableInGrid { get => _isFilterableInGrid; set { _isFilterableInGrid = value; isFilterableInGridSpecified = true; } }
        private bool _isFilterableInGrid;
        [XmlIgnore] public bool isFilterableInGridSpecified { get; set; }
        /// <summary>
        /// position follows the same flag rule: 0 is sent only if it was actually assigned.
        /// </summary>
        public int position { get => _position; set { _position = value; positionSpecified = true; } }
        private int _position;
        [XmlIgnore] public bool positionSpecified { get; set; }
        /// <summary>
        /// Product types the attribute applies to, written as an item list; null leaves the element
        /// out.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public string[] applyTo { get; set; }
        /// <summary>
        /// The string-typed flags are sent only when not null. Unlike the bool members, they are
        /// left out by staying null, not through a Specified flag.
        /// </summary>
        public string isSearchable { get; set; }
        public bool isVisibleInAdvancedSearch { get => _isVisibleInAdvancedSearch; set { _isVisibleInAdvancedSearch = value; isVisibleInAdvancedSearchSpecified = true; } }
        private bool _isVisibleInAdvancedSearch;
        [XmlIgnore] public bool isVisibleInAdvancedSearchSpecified { get; set; }
        public string isComparable { get; set; }
        public string isUsedForPromoRules { get; set; }
        public string isVisibleOnFront { get; set; }
        public string usedInProductListing { get; set; }
        public bool isVisible { get => _isVisible; set { _isVisible = value; isVisibleSpecified = true; } }
        private bool _isVisible;
        [XmlIgnore] public bool isVisibleSpecified { get; set; }
        public string scope { get; set; }
        /// <summary>
        /// The attribute's numeric id. It is sent only once assigned, and reading a reply sets its
        /// flag.
        /// </summary>
        public int attributeId { get => _attributeId; set { _attributeId = value; attributeIdSpecified = true; } }
        private int _attributeId;
        [XmlIgnore] public bool attributeIdSpecified { get; set; }
        /// <summary>
        /// The code that the get, delete and assign calls use to refer to the attribute.
        /// </summary>
        public string attributeCode { get; set; }
        /// <summary>
        /// Input type shown in the shop's admin form, sent as text.
        /// </summary>
        public string frontendInput { get; set; }
        /// <summary>
        /// Text here, while the attribute set DTO carries entityTypeId as an int with a flag.
        /// </summary>
        public string entityTypeId { get; set; }
        public bool isRequired { get => _isRequired; set { _isRequired = value; isRequiredSpecified = true; } }
        private bool _isRequired;
        [XmlIgnore] public bool isRequiredSpecified { get; set; }
        /// <summary>
        /// Option values of the attribute as an item list; null leaves the element out.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public EavDataAttributeOptionInterface[] options { get; set; }
        /// <summary>
        /// isUserDefined follows the same flag rule as the other bool members.
        /// </summary>
        public bool isUserDefined { get => _isUserDefined; set { _isUserDefined = value; isUserDefinedSpecified = true; } }
        private bool _isUserDefined;
        [XmlIgnore] public bool isUserDefinedSpecified { get; set; }
        /// <summary>
        /// The label used when no store-specific label applies, as opposed to the per-store
        /// frontendLabels.
        /// </summary>
        public string defaultFrontendLabel { get; set; }
        /// <summary>
        /// Per-store labels, each pairing a storeId with its text.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public EavDataAttributeFrontendLabelInterface[] frontendLabels { get; set; }
        public string note { get; set; }
        public string backendType { get; set; }
        public string backendModel { get; set; }
        public string sourceModel { get; set; }
        public string defaultValue { get; set; }
        public string isUnique { get; set; }
        public string frontendClass { get; set; }
        /// <summary>
        /// Validation rules as key and value pairs in an item list.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public EavDataAttributeValidationRuleInterface[] validationRules { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class EavDataAttributeOptionInterface
    {
        /// <summary>
        /// Option label text, and below it the option's value as text.
        /// </summary>
        public string label { get; set; }
        public string value { get; set; }
        /// <summary>
        /// sortOrder is sent only once assigned, so an unset order sends nothing rather than 0.
        /// </summary>
        public int sortOrder { get => _sortOrder; set { _sortOrder = value; sortOrderSpecified = true; } }
        private int _sortOrder;
        [XmlIgnore] public bool sortOrderSpecified { get; set; }
        /// <summary>
        /// isDefault follows the same flag rule as sortOrder.
        /// </summary>
        public bool isDefault { get => _isDefault; set { _isDefault = value; isDefaultSpecified = true; } }
        private bool _isDefault;
        [XmlIgnore] public bool isDefaultSpecified { get; set; }
        /// <summary>
        /// Option labels per store, written as an item list.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public EavDataAttributeOptionLabelInterface[] storeLabels { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class EavDataAttributeOptionLabelInterface
    {
        /// <summary>
        /// storeId is sent only once assigned. Assigning 0 sends 0, while leaving it unset sends no
        /// storeId.
        /// </summary>
        public int storeId { get => _storeId; set { _storeId = value; storeIdSpecified = true; } }
        private int _storeId;
        [XmlIgnore] public bool storeIdSpecified { get; set; }
        public string label { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class EavDataAttributeFrontendLabelInterface
    {
        /// <summary>
        /// Same storeId flag rule as for option labels.
        /// </summary>
        public int storeId { get => _storeId; set { _storeId = value; storeIdSpecified = true; } }
        private int _storeId;
        [XmlIgnore] public bool storeIdSpecified { get; set; }
        public string label { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class EavDataAttributeValidationRuleInterface
    {
        /// <summary>
        /// Rule name and its value, both text; null members are left out.
        /// </summary>
        public string key { get; set; }
        public string value { get; set; }
    }
}
