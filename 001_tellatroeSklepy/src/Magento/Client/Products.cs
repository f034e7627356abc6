/*
 * Client side of the product repository (get by SKU, filtered list, save, delete by SKU) and of
 * the stock registry (read and update a stock item by SKU). A caller fills a Catalog…Request DTO
 * and passes it to a public client method, which wraps it in the matching …Request1 message
 * contract and calls the explicit interface member; that call goes through Invoke, so shop faults
 * arrive as ProtocolException. MagentoSoapFormatter writes the contract's single body member as
 * the request element. On the way back it creates the …Response1 contract and fills its one member
 * from the first body element, and the public method unwraps that member.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// Magento SOAP: products and the stock registry.
// Shapes follow the service contracts: one port type per service with the operations the jobs
// call, unwrapped message contracts <op>Request1/<op>Response1 whose body element is <op>Request or
// <op>Response, and DTOs whose arrays are written as <name><item>...</item></name>. An optional value
// member is sent only when its xxxSpecified flag is set; assigning the value sets the flag. On the
// wire every element is in the service namespace (see MagentoSoapFormatter).
namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Product repository (shared endpoint).
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.Catalog, ConfigurationName = "catalogProductRepositoryV1PortType")]
    public interface catalogProductRepositoryV1PortType
    {
        /// <summary>
        /// The formatter stamps this Action string on the outgoing message, and ReplyAction "*"
        /// accepts a reply whatever action it carries. MagentoSoapFormatter.Attach removes any
        /// XmlSerializer or DataContract serializer behaviour from the operation when the client is
        /// built, so the body is written by that formatter, not by the default XmlSerializer path.
        /// </summary>
        [OperationContract(Action = "catalogProductRepositoryV1Get", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductRepositoryV1GetResponse1 catalogProductRepositoryV1Get(catalogProductRepositoryV1GetRequest1 request);

        /// <summary>
        /// Sends search criteria and gets back a search result whose items hold the matching
        /// products. The reply element is read by local name only, so a reply in another namespace
        /// is still read.
        /// </summary>
        [OperationContract(Action = "catalogProductRepositoryV1GetList", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductRepositoryV1GetListResponse1 catalogProductRepositoryV1GetList(catalogProductRepositoryV1GetListRequest1 request);

        /// <summary>
        /// Only product members that were assigned, or that were read back from the shop, are
        /// written. A product built from scratch therefore sends just what the caller set. The
        /// reply carries a product in its result member.
        /// </summary>
        [OperationContract(Action = "catalogProductRepositoryV1Save", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductRepositoryV1SaveResponse1 catalogProductRepositoryV1Save(catalogProductRepositoryV1SaveRequest1 request);

        /// <summary>
        /// Deletes by SKU. A shop error arrives as a ProtocolException carrying the fault's reason,
        /// not as a return value.
        /// </summary>
        [OperationContract(Action = "catalogProductRepositoryV1DeleteById", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogProductRepositoryV1DeleteByIdResponse1 catalogProductRepositoryV1DeleteById(catalogProductRepositoryV1DeleteByIdRequest1 request);
    }

    public partial class catalogProductRepositoryV1PortTypeClient : MagentoClientBase<catalogProductRepositoryV1PortType>, catalogProductRepositoryV1PortType
    {
        /// <summary>
        /// Needs an app.config client section for the contract's ConfigurationName,
        /// catalogProductRepositoryV1PortType. Without one the base ClientBase constructor throws,
        /// so this body and the Attach call in MagentoClientBase never run.
        /// </summary>
        public catalogProductRepositoryV1PortTypeClient()
        {
        }

        /// <summary>
        /// Uses the given binding and address without reading configuration. Attach still rewires
        /// every operation, so both constructors give clients that write and read bodies the same
        /// way.
        /// </summary>
        public catalogProductRepositoryV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// The public wrapper below calls this explicit implementation. Wrapping the channel call
        /// in Invoke turns a FaultException into a ProtocolException with the fault reason as its
        /// message; calling Channel directly would skip that conversion.
        /// </summary>
        catalogProductRepositoryV1GetResponse1 catalogProductRepositoryV1PortType.catalogProductRepositoryV1Get(catalogProductRepositoryV1GetRequest1 request) => Invoke(channel => channel.catalogProductRepositoryV1Get(request));

        /// <summary>
        /// Wraps the DTO in a Request1 contract, goes through the interface member above and
        /// returns the reply's body member. That member is null when the reply body was empty or
        /// held no element, because DeserializeReply then returns the freshly created contract
        /// without filling it.
        /// </summary>
        public CatalogProductRepositoryV1GetResponse catalogProductRepositoryV1Get(CatalogProductRepositoryV1GetRequest catalogProductRepositoryV1GetRequest) =>
            ((catalogProductRepositoryV1PortType)this).catalogProductRepositoryV1Get(new catalogProductRepositoryV1GetRequest1(catalogProductRepositoryV1GetRequest)).catalogProductRepositoryV1GetResponse;

        /// <summary>
        /// Same Invoke routing as for Get, so list errors surface as ProtocolException too.
        /// </summary>
        catalogProductRepositoryV1GetListResponse1 catalogProductRepositoryV1PortType.catalogProductRepositoryV1GetList(catalogProductRepositoryV1GetListRequest1 request) => Invoke(channel => channel.catalogProductRepositoryV1GetList(request));

        public CatalogProductRepositoryV1GetListResponse catalogProductRepositoryV1GetList(CatalogProductRepositoryV1GetListRequest catalogProductRepositoryV1GetListRequest) =>
            ((catalogProductRepositoryV1PortType)this).catalogProductRepositoryV1GetList(new catalogProductRepositoryV1GetListRequest1(catalogProductRepositoryV1GetListRequest)).catalogProductRepositoryV1GetListResponse;

        catalogProductRepositoryV1SaveResponse1 catalogProductRepositoryV1PortType.catalogProductRepositoryV1Save(catalogProductRepositoryV1SaveRequest1 request) => Invoke(channel => channel.catalogProductRepositoryV1Save(request));

        /// <summary>
        /// Passing a null request writes an empty catalogProductRepositoryV1SaveRequest element,
        /// because BodyWriterImpl handles a null body that way. A request whose product is null
        /// simply omits the product element.
        /// </summary>
        public CatalogProductRepositoryV1SaveResponse catalogProductRepositoryV1Save(CatalogProductRepositoryV1SaveRequest catalogProductRepositoryV1SaveRequest) =>
            ((catalogProductRepositoryV1PortType)this).catalogProductRepositoryV1Save(new catalogProductRepositoryV1SaveRequest1(catalogProductRepositoryV1SaveRequest)).catalogProductRepositoryV1SaveResponse;

        catalogProductRepositoryV1DeleteByIdResponse1 catalogProductRepositoryV1PortType.catalogProductRepositoryV1DeleteById(catalogProductRepositoryV1DeleteByIdRequest1 request) => Invoke(channel => channel.catalogProductRepositoryV1DeleteById(request));

        /// <summary>
        /// Returns the delete response DTO; read its result member for the outcome.
        /// </summary>
        public CatalogProductRepositoryV1DeleteByIdResponse catalogProductRepositoryV1DeleteById(CatalogProductRepositoryV1DeleteByIdRequest catalogProductRepositoryV1DeleteByIdRequest) =>
            ((catalogProductRepositoryV1PortType)this).catalogProductRepositoryV1DeleteById(new catalogProductRepositoryV1DeleteByIdRequest1(catalogProductRepositoryV1DeleteByIdRequest)).catalogProductRepositoryV1DeleteByIdResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductRepositoryV1GetRequest1
    {
        /// <summary>
        /// The formatter takes the message's only body part and uses this field's name with the
        /// Catalog namespace as the request element, so renaming the field changes the element on
        /// the wire. IsWrapped = false means no wrapper element surrounds it. A second body member
        /// would make the formatter's Single() call throw when the client behaviour is applied.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductRepositoryV1GetRequest catalogProductRepositoryV1GetRequest;

        public catalogProductRepositoryV1GetRequest1() { }

        public catalogProductRepositoryV1GetRequest1(CatalogProductRepositoryV1GetRequest catalogProductRepositoryV1GetRequest) { this.catalogProductRepositoryV1GetRequest = catalogProductRepositoryV1GetRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductRepositoryV1GetResponse1
    {
        /// <summary>
        /// Filled from the first element of the reply body. Before reading, that element is renamed
        /// to this field's name in the Catalog namespace, so a reply root in any namespace, or
        /// under another name, still lands here.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductRepositoryV1GetResponse catalogProductRepositoryV1GetResponse;

        /// <summary>
        /// DeserializeReply builds the reply with Activator.CreateInstance, which needs this public
        /// parameterless constructor. Without it every Get reply would fail to be read.
        /// </summary>
        public catalogProductRepositoryV1GetResponse1() { }

        public catalogProductRepositoryV1GetResponse1(CatalogProductRepositoryV1GetResponse catalogProductRepositoryV1GetResponse) { this.catalogProductRepositoryV1GetResponse = catalogProductRepositoryV1GetResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductRepositoryV1GetListRequest1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductRepositoryV1GetListRequest catalogProductRepositoryV1GetListRequest;

        public catalogProductRepositoryV1GetListRequest1() { }

        public catalogProductRepositoryV1GetListRequest1(CatalogProductRepositoryV1GetListRequest catalogProductRepositoryV1GetListRequest) { this.catalogProductRepositoryV1GetListRequest = catalogProductRepositoryV1GetListRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductRepositoryV1GetListResponse1
    {
        /// <summary>
        /// Same single-member rule as the Get reply: the reply's first body element is read into
        /// this field whatever its namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductRepositoryV1GetListResponse catalogProductRepositoryV1GetListResponse;

        public catalogProductRepositoryV1GetListResponse1() { }

        public catalogProductRepositoryV1GetListResponse1(CatalogProductRepositoryV1GetListResponse catalogProductRepositoryV1GetListResponse) { this.catalogProductRepositoryV1GetListResponse = catalogProductRepositoryV1GetListResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductRepositoryV1SaveRequest1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductRepositoryV1SaveRequest catalogProductRepositoryV1SaveRequest;

        public catalogProductRepositoryV1SaveRequest1() { }

        public catalogProductRepositoryV1SaveRequest1(CatalogProductRepositoryV1SaveRequest catalogProductRepositoryV1SaveRequest) { this.catalogProductRepositoryV1SaveRequest = catalogProductRepositoryV1SaveRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductRepositoryV1SaveResponse1
    {
        /// <summary>
        /// Receives the product from the save reply. Its nested elements are moved into the Catalog
        /// namespace before reading, so only their local names must match the DTO members.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductRepositoryV1SaveResponse catalogProductRepositoryV1SaveResponse;

        public catalogProductRepositoryV1SaveResponse1() { }

        public catalogProductRepositoryV1SaveResponse1(CatalogProductRepositoryV1SaveResponse catalogProductRepositoryV1SaveResponse) { this.catalogProductRepositoryV1SaveResponse = catalogProductRepositoryV1SaveResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductRepositoryV1DeleteByIdRequest1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductRepositoryV1DeleteByIdRequest catalogProductRepositoryV1DeleteByIdRequest;

        public catalogProductRepositoryV1DeleteByIdRequest1() { }

        public catalogProductRepositoryV1DeleteByIdRequest1(CatalogProductRepositoryV1DeleteByIdRequest catalogProductRepositoryV1DeleteByIdRequest) { this.catalogProductRepositoryV1DeleteByIdRequest = catalogProductRepositoryV1DeleteByIdRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogProductRepositoryV1DeleteByIdResponse1
    {
        /// <summary>
        /// Left null when the reply body is empty. The public DeleteById wrapper then returns null
        /// rather than a response with result false.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogProductRepositoryV1DeleteByIdResponse catalogProductRepositoryV1DeleteByIdResponse;

        public catalogProductRepositoryV1DeleteByIdResponse1() { }

        public catalogProductRepositoryV1DeleteByIdResponse1(CatalogProductRepositoryV1DeleteByIdResponse catalogProductRepositoryV1DeleteByIdResponse) { this.catalogProductRepositoryV1DeleteByIdResponse = catalogProductRepositoryV1DeleteByIdResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductRepositoryV1GetRequest
    {
        /// <summary>
        /// A null sku is left out of the request, since XmlSerializer does not write null strings.
        /// </summary>
        public string sku { get; set; }
        /// <summary>
        /// The setter also raises editModeSpecified, so assigning false still sends the element.
        /// Example: new CatalogProductRepositoryV1GetRequest { sku = "A", storeId = 0 } writes sku
        /// and storeId but neither editMode nor forceReload.
        /// </summary>
        public bool editMode { get => _editMode; set { _editMode = value; editModeSpecified = true; } }
        private bool _editMode;
        /// <summary>
        /// Clearing this flag after an assignment withholds the value again. XmlIgnore keeps the
        /// flag itself off the wire.
        /// </summary>
        [XmlIgnore] public bool editModeSpecified { get; set; }
        public int storeId { get => _storeId; set { _storeId = value; storeIdSpecified = true; } }
        private int _storeId;
        [XmlIgnore] public bool storeIdSpecified { get; set; }
        public bool forceReload { get => _forceReload; set { _forceReload = value; forceReloadSpecified = true; } }
        private bool _forceReload;
        [XmlIgnore] public bool forceReloadSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductRepositoryV1GetResponse
    {
        /// <summary>
        /// Null when the reply has no result element.
        /// </summary>
        public CatalogDataProductInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductRepositoryV1GetListRequest
    {
        /// <summary>
        /// Before writing, the serializer overrides move this type and every type reachable from it
        /// into the request element's namespace, whatever namespace the class declares.
        /// </summary>
        public FrameworkSearchCriteriaInterface searchCriteria { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductRepositoryV1GetListResponse
    {
        public CatalogDataProductSearchResultsInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductRepositoryV1SaveRequest
    {
        /// <summary>
        /// Omitted when null.
        /// </summary>
        public CatalogDataProductInterface product { get; set; }
        /// <summary>
        /// Sent only once assigned; leaving it untouched sends no saveOptions element.
        /// </summary>
        public bool saveOptions { get => _saveOptions; set { _saveOptions = value; saveOptionsSpecified = true; } }
        private bool _saveOptions;
        [XmlIgnore] public bool saveOptionsSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductRepositoryV1SaveResponse
    {
        /// <summary>
        /// Null when the save reply has no result element.
        /// </summary>
        public CatalogDataProductInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductRepositoryV1DeleteByIdRequest
    {
        /// <summary>
        /// The only request member, and a plain string: when null, the request element is sent
        /// empty.
        /// </summary>
        public string sku { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogProductRepositoryV1DeleteByIdResponse
    {
        /// <summary>
        /// A plain bool with no Specified flag: it stays false when the reply has no result
        /// element, so false alone does not prove the shop answered false.
        /// </summary>
        public bool result { get; set; }
    }

    /// <summary>
    /// Stock registry (shared endpoint): stock item by SKU.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.Catalog, ConfigurationName = "catalogInventoryStockRegistryV1PortType")]
    public interface catalogInventoryStockRegistryV1PortType
    {
        /// <summary>
        /// Reads the stock item of a SKU. The returned item can be changed and passed back through
        /// UpdateStockItemBySku.
        /// </summary>
        [OperationContract(Action = "catalogInventoryStockRegistryV1GetStockItemBySku", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogInventoryStockRegistryV1GetStockItemBySkuResponse1 catalogInventoryStockRegistryV1GetStockItemBySku(catalogInventoryStockRegistryV1GetStockItemBySkuRequest1 request);

        /// <summary>
        /// Sends productSku together with a stock item; the reply result is an int.
        /// </summary>
        [OperationContract(Action = "catalogInventoryStockRegistryV1UpdateStockItemBySku", ReplyAction = "*")]
        [XmlSerializerFormat]
        catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse1 catalogInventoryStockRegistryV1UpdateStockItemBySku(catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest1 request);
    }

    public partial class catalogInventoryStockRegistryV1PortTypeClient : MagentoClientBase<catalogInventoryStockRegistryV1PortType>, catalogInventoryStockRegistryV1PortType
    {
        /// <summary>
        /// Needs an app.config client section named catalogInventoryStockRegistryV1PortType;
        /// otherwise the base constructor throws.
        /// </summary>
        public catalogInventoryStockRegistryV1PortTypeClient()
        {
        }

        public catalogInventoryStockRegistryV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Routed through Invoke, so a fault for an unknown SKU or any other shop error becomes a
        /// ProtocolException.
        /// </summary>
        catalogInventoryStockRegistryV1GetStockItemBySkuResponse1 catalogInventoryStockRegistryV1PortType.catalogInventoryStockRegistryV1GetStockItemBySku(catalogInventoryStockRegistryV1GetStockItemBySkuRequest1 request) => Invoke(channel => channel.catalogInventoryStockRegistryV1GetStockItemBySku(request));

        /// <summary>
        /// Returns null when the reply body is empty, just as the product wrappers do.
        /// </summary>
        public CatalogInventoryStockRegistryV1GetStockItemBySkuResponse catalogInventoryStockRegistryV1GetStockItemBySku(CatalogInventoryStockRegistryV1GetStockItemBySkuRequest catalogInventoryStockRegistryV1GetStockItemBySkuRequest) =>
            ((catalogInventoryStockRegistryV1PortType)this).catalogInventoryStockRegistryV1GetStockItemBySku(new catalogInventoryStockRegistryV1GetStockItemBySkuRequest1(catalogInventoryStockRegistryV1GetStockItemBySkuRequest)).catalogInventoryStockRegistryV1GetStockItemBySkuResponse;

        catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse1 catalogInventoryStockRegistryV1PortType.catalogInventoryStockRegistryV1UpdateStockItemBySku(catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest1 request) => Invoke(channel => channel.catalogInventoryStockRegistryV1UpdateStockItemBySku(request));

        /// <summary>
        /// The update request is built by the caller. Members of stockItem whose Specified flags
        /// are down are not sent at all.
        /// </summary>
        public CatalogInventoryStockRegistryV1UpdateStockItemBySkuResponse catalogInventoryStockRegistryV1UpdateStockItemBySku(CatalogInventoryStockRegistryV1UpdateStockItemBySkuRequest catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest) =>
            ((catalogInventoryStockRegistryV1PortType)this).catalogInventoryStockRegistryV1UpdateStockItemBySku(new catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest1(catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest)).catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogInventoryStockRegistryV1GetStockItemBySkuRequest1
    {
        /// <summary>
        /// The request element is in the Catalog namespace, the same one the product repository
        /// uses, because both services share that endpoint constant.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogInventoryStockRegistryV1GetStockItemBySkuRequest catalogInventoryStockRegistryV1GetStockItemBySkuRequest;

        public catalogInventoryStockRegistryV1GetStockItemBySkuRequest1() { }

        public catalogInventoryStockRegistryV1GetStockItemBySkuRequest1(CatalogInventoryStockRegistryV1GetStockItemBySkuRequest catalogInventoryStockRegistryV1GetStockItemBySkuRequest) { this.catalogInventoryStockRegistryV1GetStockItemBySkuRequest = catalogInventoryStockRegistryV1GetStockItemBySkuRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogInventoryStockRegistryV1GetStockItemBySkuResponse1
    {
        /// <summary>
        /// The reply's first body element is read into this field.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogInventoryStockRegistryV1GetStockItemBySkuResponse catalogInventoryStockRegistryV1GetStockItemBySkuResponse;

        public catalogInventoryStockRegistryV1GetStockItemBySkuResponse1() { }

        public catalogInventoryStockRegistryV1GetStockItemBySkuResponse1(CatalogInventoryStockRegistryV1GetStockItemBySkuResponse catalogInventoryStockRegistryV1GetStockItemBySkuResponse) { this.catalogInventoryStockRegistryV1GetStockItemBySkuResponse = catalogInventoryStockRegistryV1GetStockItemBySkuResponse; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogInventoryStockRegistryV1UpdateStockItemBySkuRequest catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest;

        public catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest1() { }

        public catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest1(CatalogInventoryStockRegistryV1UpdateStockItemBySkuRequest catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest) { this.catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest = catalogInventoryStockRegistryV1UpdateStockItemBySkuRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public CatalogInventoryStockRegistryV1UpdateStockItemBySkuResponse catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse;

        public catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse1() { }

        public catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse1(CatalogInventoryStockRegistryV1UpdateStockItemBySkuResponse catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse) { this.catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse = catalogInventoryStockRegistryV1UpdateStockItemBySkuResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogInventoryStockRegistryV1GetStockItemBySkuRequest
    {
        /// <summary>
        /// A null productSku is omitted from the request.
        /// </summary>
        public string productSku { get; set; }
        /// <summary>
        /// scopeId is omitted unless assigned; assigning 0 sends an explicit 0.
        /// </summary>
        public int scopeId { get => _scopeId; set { _scopeId = value; scopeIdSpecified = true; } }
        private int _scopeId;
        [XmlIgnore] public bool scopeIdSpecified { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogInventoryStockRegistryV1GetStockItemBySkuResponse
    {
        /// <summary>
        /// Null when the reply has no result element.
        /// </summary>
        public CatalogInventoryDataStockItemInterface result { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogInventoryStockRegistryV1UpdateStockItemBySkuRequest
    {
        /// <summary>
        /// Sent next to stockItem as its own element; a null value is omitted.
        /// </summary>
        public string productSku { get; set; }
        /// <summary>
        /// While an item is read from GetStockItemBySku, its setters raise the Specified flag of
        /// every element the shop returned. Sending it back therefore repeats all those values and
        /// changes only what was reassigned, while members missing from the reply stay unsent.
        /// </summary>
        public CatalogInventoryDataStockItemInterface stockItem { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogInventoryStockRegistryV1UpdateStockItemBySkuResponse
    {
        /// <summary>
        /// A plain int: 0 when the reply has no result element.
        /// </summary>
        public int result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogDataProductSearchResultsInterface
    {
        /// <summary>
        /// Null when the reply has no items element at all. Each product is written as one item
        /// child.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public CatalogDataProductInterface[] items { get; set; }
        /// <summary>
        /// The search criteria as the reply returns them, read into the same type that the request
        /// uses.
        /// </summary>
        public FrameworkSearchCriteriaInterface searchCriteria { get; set; }
        /// <summary>
        /// totalCountSpecified shows whether the reply held a totalCount element; totalCount alone
        /// cannot tell a missing count from 0.
        /// </summary>
        public int totalCount { get => _totalCount; set { _totalCount = value; totalCountSpecified = true; } }
        private int _totalCount;
        [XmlIgnore] public bool totalCountSpecified { get; set; }
    }

    /// <summary>
    /// Product as sent by the Integrator (Magento_Products_Upload) and as read back for
    /// Magento_Products_Download. Description, URL key and feature values travel as customAttributes.
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogDataProductInterface
    {
        /// <summary>
        /// Unset on a new product, so no id element is sent. A product read back has the flag
        /// raised and sends its id again if reused for Save.
        /// </summary>
        public int id { get => _id; set { _id = value; idSpecified = true; } }
        private int _id;
        [XmlIgnore] public bool idSpecified { get; set; }
        /// <summary>
        /// sku and name are omitted when null.
        /// </summary>
        public string sku { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Sent only once assigned; a product read back keeps the value the shop returned.
        /// </summary>
        public int attributeSetId { get => _attributeSetId; set { _attributeSetId = value; attributeSetIdSpecified = true; } }
        private int _attributeSetId;
        [XmlIgnore] public bool attributeSetIdSpecified { get; set; }
        /// <summary>
        /// Written in XmlSerializer's culture-independent number format, so 12.5 goes out as 12.5
        /// whatever the machine culture is.
        /// </summary>
        public double price { get => _price; set { _price = value; priceSpecified = true; } }
        private double _price;
        [XmlIgnore] public bool priceSpecified { get; set; }
        /// <summary>
        /// status and visibility are plain ints sent only when assigned. The shop defines what
        /// their values mean.
        /// </summary>
        public int status { get => _status; set { _status = value; statusSpecified = true; } }
        private int _status;
        [XmlIgnore] public bool statusSpecified { get; set; }
        public int visibility { get => _visibility; set { _visibility = value; visibilitySpecified = true; } }
        private int _visibility;
        [XmlIgnore] public bool visibilitySpecified { get; set; }
        /// <summary>
        /// typeId is a string, omitted when null.
        /// </summary>
        public string typeId { get; set; }
        /// <summary>
        /// createdAt and updatedAt keep the text the shop sent; nothing here parses them.
        /// </summary>
        public string createdAt { get; set; }
        public string updatedAt { get; set; }
        /// <summary>
        /// Sent only once assigned, in the same number format as price.
        /// </summary>
        public double weight { get => _weight; set { _weight = value; weightSpecified = true; } }
        private double _weight;
        [XmlIgnore] public bool weightSpecified { get; set; }
        /// <summary>
        /// Omitted when null; otherwise it carries website ids, category links and a stock item.
        /// </summary>
        public CatalogDataProductExtensionInterface extensionAttributes { get; set; }
        /// <summary>
        /// Each link is written as one item child, and a null array writes no productLinks element.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public CatalogDataProductLinkInterface[] productLinks { get; set; }
        /// <summary>
        /// Gallery entries travel the same way, one item child per entry.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public CatalogDataProductAttributeMediaGalleryEntryInterface[] mediaGalleryEntries { get; set; }
        /// <summary>
        /// Each attribute's value is an object. While reading, an xsi:type naming an XSD type is
        /// kept, so an xsd:string value comes back as a string. Any other xsi:type is dropped, and
        /// such a value comes back as raw XML nodes rather than a string.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public FrameworkAttributeInterface[] customAttributes { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogDataProductExtensionInterface
    {
        /// <summary>
        /// Each int becomes one item: websiteIds = { 1, 2 } writes
        /// &lt;websiteIds&gt;&lt;item&gt;1&lt;/item&gt;&lt;item&gt;2&lt;/item&gt;&lt;/websiteIds&gt;.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public int[] websiteIds { get; set; }
        /// <summary>
        /// Links the product to categories, one item per link.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public CatalogDataCategoryLinkInterface[] categoryLinks { get; set; }
        /// <summary>
        /// The same stock item type that the stock registry uses, nested inside the product.
        /// </summary>
        public CatalogInventoryDataStockItemInterface stockItem { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogDataCategoryLinkInterface
    {
        /// <summary>
        /// Sent only once assigned.
        /// </summary>
        public int position { get => _position; set { _position = value; positionSpecified = true; } }
        private int _position;
        [XmlIgnore] public bool positionSpecified { get; set; }
        /// <summary>
        /// The category id travels as a string, not an int.
        /// </summary>
        public string categoryId { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogDataProductLinkInterface
    {
        /// <summary>
        /// sku, linkType, linkedProductSku and linkedProductType are strings, each omitted when
        /// null.
        /// </summary>
        public string sku { get; set; }
        public string linkType { get; set; }
        public string linkedProductSku { get; set; }
        public string linkedProductType { get; set; }
        /// <summary>
        /// Sent only once assigned.
        /// </summary>
        public int position { get => _position; set { _position = value; positionSpecified = true; } }
        private int _position;
        [XmlIgnore] public bool positionSpecified { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogDataProductAttributeMediaGalleryEntryInterface
    {
        /// <summary>
        /// Left unset for a new entry, so no id is sent.
        /// </summary>
        public int id { get => _id; set { _id = value; idSpecified = true; } }
        private int _id;
        [XmlIgnore] public bool idSpecified { get; set; }
        public string mediaType { get; set; }
        public string label { get; set; }
        /// <summary>
        /// Has no Specified flag, so it is always written, as 0 when never assigned.
        /// </summary>
        public int position { get; set; }
        /// <summary>
        /// Always written as well, as false when never assigned.
        /// </summary>
        public bool disabled { get; set; }
        /// <summary>
        /// Role names, one item each; a null array sends no types element.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public string[] types { get; set; }
        /// <summary>
        /// A path string, omitted when null.
        /// </summary>
        public string file { get; set; }
        /// <summary>
        /// Image content as base64 data with its type and name, omitted when null.
        /// </summary>
        public FrameworkDataImageContentInterface content { get; set; }
    }

    /// <summary>
    /// Stock item; SendStockStatus reads it, sets qty and isInStock and sends it back whole.
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class CatalogInventoryDataStockItemInterface
    {
        /// <summary>
        /// itemId, productId and stockId are sent only when assigned or read back.
        /// </summary>
        public int itemId { get => _itemId; set { _itemId = value; itemIdSpecified = true; } }
        private int _itemId;
        [XmlIgnore] public bool itemIdSpecified { get; set; }
        public int productId { get => _productId; set { _productId = value; productIdSpecified = true; } }
        private int _productId;
        [XmlIgnore] public bool productIdSpecified { get; set; }
        public int stockId { get => _stockId; set { _stockId = value; stockIdSpecified = true; } }
        private int _stockId;
        [XmlIgnore] public bool stockIdSpecified { get; set; }
        /// <summary>
        /// The quantity, a double sent only once assigned.
        /// </summary>
        public double qty { get => _qty; set { _qty = value; qtySpecified = true; } }
        private double _qty;
        [XmlIgnore] public bool qtySpecified { get; set; }
        /// <summary>
        /// Sent only once assigned; assigning false sends an explicit false.
        /// </summary>
        public bool isInStock { get => _isInStock; set { _isInStock = value; isInStockSpecified = true; } }
        private bool _isInStock;
        [XmlIgnore] public bool isInStockSpecified { get; set; }
        public bool isQtyDecimal { get => _isQtyDecimal; set { _isQtyDecimal = value; isQtyDecimalSpecified = true; } }
        private bool _isQtyDecimal;
        [XmlIgnore] public bool isQtyDecimalSpecified { get; set; }
        public bool showDefaultNotificationMessage { get => _showDefaultNotificationMessage; set { _showDefaultNotificationMessage = value; showDefaultNotificationMessageSpecified = true; } }
        private bool _showDefaultNotificationMessage;
        [XmlIgnore] public bool showDefaultNotificationMessageSpecified { get; set; }
        public bool useConfigMinQty { get => _useConfigMinQty; set { _useConfigMinQty = value; useConfigMinQtySpecified = true; } }
        private bool _useConfigMinQty;
        [XmlIgnore] public bool useConfigMinQtySpecified { get; set; }
        public double minQty { get => _minQty; set { _minQty = value; minQtySpecified = true; } }
        private double _minQty;
        [XmlIgnore] public bool minQtySpecified { get; set; }
        /// <summary>
        /// Read back from the shop and sent again only when the reply held it.
        /// </summary>
        public int useConfigMinSaleQty { get => _useConfigMinSaleQty; set { _useConfigMinSaleQty = value; useConfigMinSaleQtySpecified = true; } }
        private int _useConfigMinSaleQty;
        [XmlIgnore] public bool useConfigMinSaleQtySpecified { get; set; }
        public double minSaleQty { get => _minSaleQty; set { _minSaleQty = value; minSaleQtySpecified = true; } }
        private double _minSaleQty;
        [XmlIgnore] public bool minSaleQtySpecified { get; set; }
        public bool useConfigMaxSaleQty { get => _useConfigMaxSaleQty; set { _useConfigMaxSaleQty = value; useConfigMaxSaleQtySpecified = true; } }
        private bool _useConfigMaxSaleQty;
        [XmlIgnore] public bool useConfigMaxSaleQtySpecified { get; set; }
        public double maxSaleQty { get => _maxSaleQty; set { _maxSaleQty = value; maxSaleQtySpecified = true; } }
        private double _maxSaleQty;
        [XmlIgnore] public bool maxSaleQtySpecified { get; set; }
        public bool useConfigBackorders { get => _useConfigBackorders; set { _useConfigBackorders = value; useConfigBackordersSpecified = true; } }
        private bool _useConfigBackorders;
        [XmlIgnore] public bool useConfigBackordersSpecified { get; set; }
        public int backorders { get => _backorders; set { _backorders = value; backordersSpecified = true; } }
        private int _backorders;
        [XmlIgnore] public bool backordersSpecified { get; set; }
        public bool useConfigNotifyStockQty { get => _useConfigNotifyStockQty; set { _useConfigNotifyStockQty = value; useConfigNotifyStockQtySpecified = true; } }
        private bool _useConfigNotifyStockQty;
        [XmlIgnore] public bool useConfigNotifyStockQtySpecified { get; set; }
        public double notifyStockQty { get => _notifyStockQty; set { _notifyStockQty = value; notifyStockQtySpecified = true; } }
        private double _notifyStockQty;
        [XmlIgnore] public bool notifyStockQtySpecified { get; set; }
        public bool useConfigQtyIncrements { get => _useConfigQtyIncrements; set { _useConfigQtyIncrements = value; useConfigQtyIncrementsSpecified = true; } }
        private bool _useConfigQtyIncrements;
        [XmlIgnore] public bool useConfigQtyIncrementsSpecified { get; set; }
        public double qtyIncrements { get => _qtyIncrements; set { _qtyIncrements = value; qtyIncrementsSpecified = true; } }
        private double _qtyIncrements;
        [XmlIgnore] public bool qtyIncrementsSpecified { get; set; }
        public bool useConfigEnableQtyInc { get => _useConfigEnableQtyInc; set { _useConfigEnableQtyInc = value; useConfigEnableQtyIncSpecified = true; } }
        private bool _useConfigEnableQtyInc;
        [XmlIgnore] public bool useConfigEnableQtyIncSpecified { get; set; }
        public bool enableQtyIncrements { get => _enableQtyIncrements; set { _enableQtyIncrements = value; enableQtyIncrementsSpecified = true; } }
        private bool _enableQtyIncrements;
        [XmlIgnore] public bool enableQtyIncrementsSpecified { get; set; }
        public bool useConfigManageStock { get => _useConfigManageStock; set { _useConfigManageStock = value; useConfigManageStockSpecified = true; } }
        private bool _useConfigManageStock;
        [XmlIgnore] public bool useConfigManageStockSpecified { get; set; }
        public bool manageStock { get => _manageStock; set { _manageStock = value; manageStockSpecified = true; } }
        private bool _manageStock;
        [XmlIgnore] public bool manageStockSpecified { get; set; }
        /// <summary>
        /// A string kept as the shop sent it, omitted when null.
        /// </summary>
        public string lowStockDate { get; set; }
        public bool isDecimalDivided { get => _isDecimalDivided; set { _isDecimalDivided = value; isDecimalDividedSpecified = true; } }
        private bool _isDecimalDivided;
        [XmlIgnore] public bool isDecimalDividedSpecified { get; set; }
        /// <summary>
        /// Like the other optional members, it is written back only when the reply contained it or
        /// it was assigned.
        /// </summary>
        public int stockStatusChangedAuto { get => _stockStatusChangedAuto; set { _stockStatusChangedAuto = value; stockStatusChangedAutoSpecified = true; } }
        private int _stockStatusChangedAuto;
        [XmlIgnore] public bool stockStatusChangedAutoSpecified { get; set; }
    }
}
