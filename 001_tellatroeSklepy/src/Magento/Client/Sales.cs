/*
 * Declares the WCF SOAP contracts and XmlSerializer DTOs for three Magento sales calls: listing
 * orders by search criteria, adding a comment to an order, and creating a shipment with tracking
 * numbers. Each port type interface has a single operation. Its client class implements that
 * operation explicitly by handing a lambda to Invoke from MagentoClientBase, and adds a public
 * overload of the same name that takes the bare body DTO. That overload wraps the DTO in the
 * <op>Request1 message, calls the explicit implementation through an interface cast, and returns
 * the body field of the <op>Response1 reply. The order DTOs form a read tree rooted at
 * SalesDataOrderSearchResultInterface, while the three shipment creation DTOs appear only in the
 * ship request; the clients share no state with each other.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// Magento SOAP: orders (list, comments) and shipments.
// Shapes follow the service contracts: one port type per service with the operations the jobs
// call, unwrapped message contracts <op>Request1/<op>Response1 whose body element is <op>Request or
// <op>Response, and DTOs whose arrays are written as <name><item>...</item></name>. An optional value
// member is sent only when its xxxSpecified flag is set; assigning the value sets the flag. On the
// wire every element is in the service namespace (see MagentoSoapFormatter).
namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Order repository (shared endpoint).
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.Catalog, ConfigurationName = "salesOrderRepositoryV1PortType")]
    public interface salesOrderRepositoryV1PortType
    {
        /// <summary>
        /// The Action string goes out as the SOAP action of the request, and ReplyAction "*"
        /// accepts a reply whatever its action header says. XmlSerializerFormat makes the operation
        /// use XmlSerializer instead of DataContractSerializer, which is what honours the XmlType,
        /// XmlArrayItem, XmlIgnore and xxxSpecified conventions every DTO below relies on; removing
        /// it would change how all of them are written and read.
        /// </summary>
        [OperationContract(Action = "salesOrderRepositoryV1GetList", ReplyAction = "*")]
        [XmlSerializerFormat]
        salesOrderRepositoryV1GetListResponse1 salesOrderRepositoryV1GetList(salesOrderRepositoryV1GetListRequest1 request);
    }

    public partial class salesOrderRepositoryV1PortTypeClient : MagentoClientBase<salesOrderRepositoryV1PortType>, salesOrderRepositoryV1PortType
    {
        /// <summary>
        /// Adds nothing to the parameterless constructor of MagentoClientBase, so which endpoint is
        /// used is decided entirely there.
        /// </summary>
        public salesOrderRepositoryV1PortTypeClient()
        {
        }

        /// <summary>
        /// Lets the caller fix the binding and endpoint address in code; both are passed on to
        /// MagentoClientBase unchanged.
        /// </summary>
        public salesOrderRepositoryV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be reached through a
        /// salesOrderRepositoryV1PortType reference. It passes the finished message to Invoke,
        /// whose lambda calls the same operation on whatever channel Invoke supplies.
        /// </summary>
        salesOrderRepositoryV1GetListResponse1 salesOrderRepositoryV1PortType.salesOrderRepositoryV1GetList(salesOrderRepositoryV1GetListRequest1 request) => Invoke(channel => channel.salesOrderRepositoryV1GetList(request));

        /// <summary>
        /// The interface cast is required because the explicit implementation is not visible on the
        /// class itself; without it the name would resolve to this overload, whose parameter type
        /// does not match. The reply's body field is returned as it stands, so a reply whose body
        /// element was not bound leaves that field null and null is what the caller gets.
        /// </summary>
        public SalesOrderRepositoryV1GetListResponse salesOrderRepositoryV1GetList(SalesOrderRepositoryV1GetListRequest salesOrderRepositoryV1GetListRequest) =>
            ((salesOrderRepositoryV1PortType)this).salesOrderRepositoryV1GetList(new salesOrderRepositoryV1GetListRequest1(salesOrderRepositoryV1GetListRequest)).salesOrderRepositoryV1GetListResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class salesOrderRepositoryV1GetListRequest1
    {
        /// <summary>
        /// With IsWrapped false this member is the body's only element. Because no Name is given,
        /// the element is named after the field, salesOrderRepositoryV1GetListRequest, so renaming
        /// the field changes the element on the wire.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public SalesOrderRepositoryV1GetListRequest salesOrderRepositoryV1GetListRequest;

        public salesOrderRepositoryV1GetListRequest1() { }

        /// <summary>
        /// Stores the reference, not a copy, so any change made to the DTO before the call is sent
        /// still reaches the request.
        /// </summary>
        public salesOrderRepositoryV1GetListRequest1(SalesOrderRepositoryV1GetListRequest salesOrderRepositoryV1GetListRequest) { this.salesOrderRepositoryV1GetListRequest = salesOrderRepositoryV1GetListRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class salesOrderRepositoryV1GetListResponse1
    {
        /// <summary>
        /// The reply element must be named salesOrderRepositoryV1GetListResponse in the Catalog
        /// namespace to bind here, since the name again comes from the field.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public SalesOrderRepositoryV1GetListResponse salesOrderRepositoryV1GetListResponse;

        public salesOrderRepositoryV1GetListResponse1() { }

        public salesOrderRepositoryV1GetListResponse1(SalesOrderRepositoryV1GetListResponse salesOrderRepositoryV1GetListResponse) { this.salesOrderRepositoryV1GetListResponse = salesOrderRepositoryV1GetListResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesOrderRepositoryV1GetListRequest
    {
        /// <summary>
        /// Left null, the element is not written at all, because a null reference is omitted when
        /// no IsNullable is set.
        /// </summary>
        public FrameworkSearchCriteria searchCriteria { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesOrderRepositoryV1GetListResponse
    {
        /// <summary>
        /// The orders themselves sit in result.items; result is null when the reply carried no
        /// result element.
        /// </summary>
        public SalesDataOrderSearchResultInterface result { get; set; }
    }

    /// <summary>
    /// Order management (shared endpoint): comments and status changes.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.Catalog, ConfigurationName = "salesOrderManagementV1PortType")]
    public interface salesOrderManagementV1PortType
    {
        /// <summary>
        /// Same serializer and reply-action settings as the order-list operation, with the same
        /// &lt;op&gt;Request1/&lt;op&gt;Response1 message pairing.
        /// </summary>
        [OperationContract(Action = "salesOrderManagementV1AddComment", ReplyAction = "*")]
        [XmlSerializerFormat]
        salesOrderManagementV1AddCommentResponse1 salesOrderManagementV1AddComment(salesOrderManagementV1AddCommentRequest1 request);
    }

    public partial class salesOrderManagementV1PortTypeClient : MagentoClientBase<salesOrderManagementV1PortType>, salesOrderManagementV1PortType
    {
        /// <summary>
        /// Same two construction paths as the order-list client.
        /// </summary>
        public salesOrderManagementV1PortTypeClient()
        {
        }

        public salesOrderManagementV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Same dispatch as the order-list client: the message goes to Invoke untouched.
        /// </summary>
        salesOrderManagementV1AddCommentResponse1 salesOrderManagementV1PortType.salesOrderManagementV1AddComment(salesOrderManagementV1AddCommentRequest1 request) => Invoke(channel => channel.salesOrderManagementV1AddComment(request));

        /// <summary>
        /// Wraps the DTO, calls through the interface cast and returns the reply DTO; the shop's
        /// answer is in its result member.
        /// </summary>
        public SalesOrderManagementV1AddCommentResponse salesOrderManagementV1AddComment(SalesOrderManagementV1AddCommentRequest salesOrderManagementV1AddCommentRequest) =>
            ((salesOrderManagementV1PortType)this).salesOrderManagementV1AddComment(new salesOrderManagementV1AddCommentRequest1(salesOrderManagementV1AddCommentRequest)).salesOrderManagementV1AddCommentResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class salesOrderManagementV1AddCommentRequest1
    {
        /// <summary>
        /// The body element takes its name from this field,
        /// salesOrderManagementV1AddCommentRequest, in the Catalog namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public SalesOrderManagementV1AddCommentRequest salesOrderManagementV1AddCommentRequest;

        public salesOrderManagementV1AddCommentRequest1() { }

        public salesOrderManagementV1AddCommentRequest1(SalesOrderManagementV1AddCommentRequest salesOrderManagementV1AddCommentRequest) { this.salesOrderManagementV1AddCommentRequest = salesOrderManagementV1AddCommentRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class salesOrderManagementV1AddCommentResponse1
    {
        /// <summary>
        /// Binds only a reply element named salesOrderManagementV1AddCommentResponse in the Catalog
        /// namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.Catalog, Order = 0)]
        public SalesOrderManagementV1AddCommentResponse salesOrderManagementV1AddCommentResponse;

        public salesOrderManagementV1AddCommentResponse1() { }

        public salesOrderManagementV1AddCommentResponse1(SalesOrderManagementV1AddCommentResponse salesOrderManagementV1AddCommentResponse) { this.salesOrderManagementV1AddCommentResponse = salesOrderManagementV1AddCommentResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesOrderManagementV1AddCommentRequest
    {
        /// <summary>
        /// id has no Specified flag, so it is always written; if it is never assigned, the request
        /// carries 0.
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// Optional members of the comment DTO are written only once assigned. Setting
        /// isVisibleOnFront = 0 still sends &lt;isVisibleOnFront&gt;0&lt;/isVisibleOnFront&gt;,
        /// because the setter raises the flag, whereas never touching it sends no element.
        /// </summary>
        public SalesDataOrderStatusHistoryInterface statusHistory { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesOrderManagementV1AddCommentResponse
    {
        /// <summary>
        /// A plain bool with no Specified flag: a reply without the element reads as false, which
        /// cannot be told apart from an explicit false.
        /// </summary>
        public bool result { get; set; }
    }

    /// <summary>
    /// Creates a shipment for an order (with tracking numbers); the result is the shipment id.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.ShipOrder, ConfigurationName = "salesShipOrderV1PortType")]
    public interface salesShipOrderV1PortType
    {
        /// <summary>
        /// This operation uses the ShipOrder namespace rather than Catalog, and so do its message
        /// members and the three creation DTOs it reaches. A new type added to this request should
        /// carry the same constant to keep the body in one namespace.
        /// </summary>
        [OperationContract(Action = "salesShipOrderV1Execute", ReplyAction = "*")]
        [XmlSerializerFormat]
        salesShipOrderV1ExecuteResponse1 salesShipOrderV1Execute(salesShipOrderV1ExecuteRequest1 request);
    }

    public partial class salesShipOrderV1PortTypeClient : MagentoClientBase<salesShipOrderV1PortType>, salesShipOrderV1PortType
    {
        /// <summary>
        /// Same two construction paths as the other clients.
        /// </summary>
        public salesShipOrderV1PortTypeClient()
        {
        }

        public salesShipOrderV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Same dispatch as the other clients: the message goes to Invoke untouched.
        /// </summary>
        salesShipOrderV1ExecuteResponse1 salesShipOrderV1PortType.salesShipOrderV1Execute(salesShipOrderV1ExecuteRequest1 request) => Invoke(channel => channel.salesShipOrderV1Execute(request));

        /// <summary>
        /// Returns the reply DTO, whose result holds the shipment id named on the port type.
        /// </summary>
        public SalesShipOrderV1ExecuteResponse salesShipOrderV1Execute(SalesShipOrderV1ExecuteRequest salesShipOrderV1ExecuteRequest) =>
            ((salesShipOrderV1PortType)this).salesShipOrderV1Execute(new salesShipOrderV1ExecuteRequest1(salesShipOrderV1ExecuteRequest)).salesShipOrderV1ExecuteResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class salesShipOrderV1ExecuteRequest1
    {
        /// <summary>
        /// The body element is named after this field, salesShipOrderV1ExecuteRequest, in the
        /// ShipOrder namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.ShipOrder, Order = 0)]
        public SalesShipOrderV1ExecuteRequest salesShipOrderV1ExecuteRequest;

        public salesShipOrderV1ExecuteRequest1() { }

        public salesShipOrderV1ExecuteRequest1(SalesShipOrderV1ExecuteRequest salesShipOrderV1ExecuteRequest) { this.salesShipOrderV1ExecuteRequest = salesShipOrderV1ExecuteRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class salesShipOrderV1ExecuteResponse1
    {
        /// <summary>
        /// Binds only a reply element named salesShipOrderV1ExecuteResponse in the ShipOrder
        /// namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.ShipOrder, Order = 0)]
        public SalesShipOrderV1ExecuteResponse salesShipOrderV1ExecuteResponse;

        public salesShipOrderV1ExecuteResponse1() { }

        public salesShipOrderV1ExecuteResponse1(SalesShipOrderV1ExecuteResponse salesShipOrderV1ExecuteResponse) { this.salesShipOrderV1ExecuteResponse = salesShipOrderV1ExecuteResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.ShipOrder)]
    public partial class SalesShipOrderV1ExecuteRequest
    {
        /// <summary>
        /// Always written, because it has no Specified flag; an unassigned orderId goes out as 0.
        /// </summary>
        public int orderId { get; set; }
        /// <summary>
        /// A null array writes no items element, while an empty array writes an empty
        /// &lt;items/&gt; wrapper. Each entry becomes one &lt;item&gt; element.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public SalesDataShipmentItemCreationInterface[] items { get; set; }
        /// <summary>
        /// Assigning notify, even to false, raises notifySpecified and so sends the element; never
        /// assigning it leaves the element out. To drop a value once assigned, set notifySpecified
        /// back to false.
        /// </summary>
        public bool notify { get => _notify; set { _notify = value; notifySpecified = true; } }
        private bool _notify;
        [XmlIgnore] public bool notifySpecified { get; set; }
        /// <summary>
        /// Same pattern as notify: appendComment = false still writes
        /// &lt;appendComment&gt;false&lt;/appendComment&gt;, because the setter raises the flag.
        /// </summary>
        public bool appendComment { get => _appendComment; set { _appendComment = value; appendCommentSpecified = true; } }
        private bool _appendComment;
        [XmlIgnore] public bool appendCommentSpecified { get; set; }
        /// <summary>
        /// Omitted from the request when null.
        /// </summary>
        public SalesDataShipmentCommentCreationInterface comment { get; set; }
        /// <summary>
        /// Written like items: null means no tracks element, and each track becomes one
        /// &lt;item&gt; inside &lt;tracks&gt;.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public SalesDataShipmentTrackCreationInterface[] tracks { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.ShipOrder)]
    public partial class SalesShipOrderV1ExecuteResponse
    {
        /// <summary>
        /// A plain int with no flag, so a reply without the element reads as 0.
        /// </summary>
        public int result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataOrderSearchResultInterface
    {
        /// <summary>
        /// An absent items element leaves this null, so readers must null-check it before
        /// iterating; an empty &lt;items/&gt; gives a zero-length array.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public SalesDataOrderInterface[] items { get; set; }
        /// <summary>
        /// Filled from whatever criteria the reply echoes; it is a separate object from the one
        /// sent in the request.
        /// </summary>
        public FrameworkSearchCriteria searchCriteria { get; set; }
        /// <summary>
        /// A reply without the element leaves totalCount 0 and totalCountSpecified false. Check the
        /// flag to tell "no count sent" from "zero orders".
        /// </summary>
        public int totalCount { get => _totalCount; set { _totalCount = value; totalCountSpecified = true; } }
        private int _totalCount;
        [XmlIgnore] public bool totalCountSpecified { get; set; }
    }

    /// <summary>
    /// Order as read from the shop and handed to the Integrator (Magento_Orders_Download). The shipping
    /// address sits in extensionAttributes.shippingAssignments[].shipping.address.
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataOrderInterface
    {
        /// <summary>
        /// Currency codes are kept as plain strings. The base* amounts and the plain amounts are
        /// separate members, and no conversion between them happens here.
        /// </summary>
        public string baseCurrencyCode { get; set; }
        /// <summary>
        /// Every int and double member of this class uses the Specified pattern. When an element is
        /// missing the value reads as 0 and its flag stays false, so a 0 is a real zero only when
        /// the flag is true. For example, a reply without &lt;baseDiscountAmount&gt; gives
        /// baseDiscountAmount 0 with baseDiscountAmountSpecified false.
        /// </summary>
        public double baseDiscountAmount { get => _baseDiscountAmount; set { _baseDiscountAmount = value; baseDiscountAmountSpecified = true; } }
        private double _baseDiscountAmount;
        [XmlIgnore] public bool baseDiscountAmountSpecified { get; set; }
        public double baseGrandTotal { get => _baseGrandTotal; set { _baseGrandTotal = value; baseGrandTotalSpecified = true; } }
        private double _baseGrandTotal;
        [XmlIgnore] public bool baseGrandTotalSpecified { get; set; }
        public double baseShippingAmount { get => _baseShippingAmount; set { _baseShippingAmount = value; baseShippingAmountSpecified = true; } }
        private double _baseShippingAmount;
        [XmlIgnore] public bool baseShippingAmountSpecified { get; set; }
        public double baseShippingInclTax { get => _baseShippingInclTax; set { _baseShippingInclTax = value; baseShippingInclTaxSpecified = true; } }
        private double _baseShippingInclTax;
        [XmlIgnore] public bool baseShippingInclTaxSpecified { get; set; }
        public double baseSubtotal { get => _baseSubtotal; set { _baseSubtotal = value; baseSubtotalSpecified = true; } }
        private double _baseSubtotal;
        [XmlIgnore] public bool baseSubtotalSpecified { get; set; }
        public double baseSubtotalInclTax { get => _baseSubtotalInclTax; set { _baseSubtotalInclTax = value; baseSubtotalInclTaxSpecified = true; } }
        private double _baseSubtotalInclTax;
        [XmlIgnore] public bool baseSubtotalInclTaxSpecified { get; set; }
        public double baseTaxAmount { get => _baseTaxAmount; set { _baseTaxAmount = value; baseTaxAmountSpecified = true; } }
        private double _baseTaxAmount;
        [XmlIgnore] public bool baseTaxAmountSpecified { get; set; }
        public int billingAddressId { get => _billingAddressId; set { _billingAddressId = value; billingAddressIdSpecified = true; } }
        private int _billingAddressId;
        [XmlIgnore] public bool billingAddressIdSpecified { get; set; }
        public string couponCode { get; set; }
        /// <summary>
        /// Kept as the raw string from the reply; no date parsing is done here, and the same holds
        /// for updatedAt.
        /// </summary>
        public string createdAt { get; set; }
        public string customerEmail { get; set; }
        public string customerFirstname { get; set; }
        public int customerGroupId { get => _customerGroupId; set { _customerGroupId = value; customerGroupIdSpecified = true; } }
        private int _customerGroupId;
        [XmlIgnore] public bool customerGroupIdSpecified { get; set; }
        public int customerId { get => _customerId; set { _customerId = value; customerIdSpecified = true; } }
        private int _customerId;
        [XmlIgnore] public bool customerIdSpecified { get; set; }
        /// <summary>
        /// An int, not a bool, so it is read as the number the shop sent; the same is true of
        /// isVirtual.
        /// </summary>
        public int customerIsGuest { get => _customerIsGuest; set { _customerIsGuest = value; customerIsGuestSpecified = true; } }
        private int _customerIsGuest;
        [XmlIgnore] public bool customerIsGuestSpecified { get; set; }
        public string customerLastname { get; set; }
        public string customerNote { get; set; }
        public double discountAmount { get => _discountAmount; set { _discountAmount = value; discountAmountSpecified = true; } }
        private double _discountAmount;
        [XmlIgnore] public bool discountAmountSpecified { get; set; }
        public string discountDescription { get; set; }
        /// <summary>
        /// entityId is numeric and optional, while incrementId below is a separate string that is
        /// null when absent.
        /// </summary>
        public int entityId { get => _entityId; set { _entityId = value; entityIdSpecified = true; } }
        private int _entityId;
        [XmlIgnore] public bool entityIdSpecified { get; set; }
        public string globalCurrencyCode { get; set; }
        public double grandTotal { get => _grandTotal; set { _grandTotal = value; grandTotalSpecified = true; } }
        private double _grandTotal;
        [XmlIgnore] public bool grandTotalSpecified { get; set; }
        public string incrementId { get; set; }
        public int isVirtual { get => _isVirtual; set { _isVirtual = value; isVirtualSpecified = true; } }
        private int _isVirtual;
        [XmlIgnore] public bool isVirtualSpecified { get; set; }
        public string orderCurrencyCode { get; set; }
        public int quoteId { get => _quoteId; set { _quoteId = value; quoteIdSpecified = true; } }
        private int _quoteId;
        [XmlIgnore] public bool quoteIdSpecified { get; set; }
        public double shippingAmount { get => _shippingAmount; set { _shippingAmount = value; shippingAmountSpecified = true; } }
        private double _shippingAmount;
        [XmlIgnore] public bool shippingAmountSpecified { get; set; }
        public string shippingDescription { get; set; }
        public double shippingInclTax { get => _shippingInclTax; set { _shippingInclTax = value; shippingInclTaxSpecified = true; } }
        private double _shippingInclTax;
        [XmlIgnore] public bool shippingInclTaxSpecified { get; set; }
        public double shippingTaxAmount { get => _shippingTaxAmount; set { _shippingTaxAmount = value; shippingTaxAmountSpecified = true; } }
        private double _shippingTaxAmount;
        [XmlIgnore] public bool shippingTaxAmountSpecified { get; set; }
        /// <summary>
        /// state and status are two independent strings, each read as sent.
        /// </summary>
        public string state { get; set; }
        public string status { get; set; }
        public string storeCurrencyCode { get; set; }
        public int storeId { get => _storeId; set { _storeId = value; storeIdSpecified = true; } }
        private int _storeId;
        [XmlIgnore] public bool storeIdSpecified { get; set; }
        public string storeName { get; set; }
        public double subtotal { get => _subtotal; set { _subtotal = value; subtotalSpecified = true; } }
        private double _subtotal;
        [XmlIgnore] public bool subtotalSpecified { get; set; }
        public double subtotalInclTax { get => _subtotalInclTax; set { _subtotalInclTax = value; subtotalInclTaxSpecified = true; } }
        private double _subtotalInclTax;
        [XmlIgnore] public bool subtotalInclTaxSpecified { get; set; }
        public double taxAmount { get => _taxAmount; set { _taxAmount = value; taxAmountSpecified = true; } }
        private double _taxAmount;
        [XmlIgnore] public bool taxAmountSpecified { get; set; }
        public double totalDue { get => _totalDue; set { _totalDue = value; totalDueSpecified = true; } }
        private double _totalDue;
        [XmlIgnore] public bool totalDueSpecified { get; set; }
        /// <summary>
        /// Item counts are ints, but quantities such as totalQtyOrdered are doubles, so fractional
        /// quantities are kept.
        /// </summary>
        public int totalItemCount { get => _totalItemCount; set { _totalItemCount = value; totalItemCountSpecified = true; } }
        private int _totalItemCount;
        [XmlIgnore] public bool totalItemCountSpecified { get; set; }
        public double totalPaid { get => _totalPaid; set { _totalPaid = value; totalPaidSpecified = true; } }
        private double _totalPaid;
        [XmlIgnore] public bool totalPaidSpecified { get; set; }
        public double totalQtyOrdered { get => _totalQtyOrdered; set { _totalQtyOrdered = value; totalQtyOrderedSpecified = true; } }
        private double _totalQtyOrdered;
        [XmlIgnore] public bool totalQtyOrderedSpecified { get; set; }
        public string updatedAt { get; set; }
        public double weight { get => _weight; set { _weight = value; weightSpecified = true; } }
        private double _weight;
        [XmlIgnore] public bool weightSpecified { get; set; }
        /// <summary>
        /// Each &lt;item&gt; in the reply becomes one order line; the array is null when the reply
        /// has no items element.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public SalesDataOrderItemInterface[] items { get; set; }
        public SalesDataOrderAddressInterface billingAddress { get; set; }
        public SalesDataOrderPaymentInterface payment { get; set; }
        /// <summary>
        /// Uses the same DTO as the comment sent through salesOrderManagementV1AddComment, so
        /// history read back has the same members and the same Specified rules.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public SalesDataOrderStatusHistoryInterface[] statusHistories { get; set; }
        /// <summary>
        /// Null when the reply has no extension element. Each step of the shipping address path has
        /// to be null-checked: this member, shippingAssignments, the entry's shipping, then
        /// address.
        /// </summary>
        public SalesDataOrderExtensionInterface extensionAttributes { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataOrderItemInterface
    {
        /// <summary>
        /// Line amounts follow the order's rule: every double and int is optional and reads 0 with
        /// its flag false when absent. The base* and plain values sit side by side without
        /// conversion.
        /// </summary>
        public double baseDiscountAmount { get => _baseDiscountAmount; set { _baseDiscountAmount = value; baseDiscountAmountSpecified = true; } }
        private double _baseDiscountAmount;
        [XmlIgnore] public bool baseDiscountAmountSpecified { get; set; }
        public double basePrice { get => _basePrice; set { _basePrice = value; basePriceSpecified = true; } }
        private double _basePrice;
        [XmlIgnore] public bool basePriceSpecified { get; set; }
        public double basePriceInclTax { get => _basePriceInclTax; set { _basePriceInclTax = value; basePriceInclTaxSpecified = true; } }
        private double _basePriceInclTax;
        [XmlIgnore] public bool basePriceInclTaxSpecified { get; set; }
        public double baseRowTotal { get => _baseRowTotal; set { _baseRowTotal = value; baseRowTotalSpecified = true; } }
        private double _baseRowTotal;
        [XmlIgnore] public bool baseRowTotalSpecified { get; set; }
        public double baseRowTotalInclTax { get => _baseRowTotalInclTax; set { _baseRowTotalInclTax = value; baseRowTotalInclTaxSpecified = true; } }
        private double _baseRowTotalInclTax;
        [XmlIgnore] public bool baseRowTotalInclTaxSpecified { get; set; }
        public double baseTaxAmount { get => _baseTaxAmount; set { _baseTaxAmount = value; baseTaxAmountSpecified = true; } }
        private double _baseTaxAmount;
        [XmlIgnore] public bool baseTaxAmountSpecified { get; set; }
        public string createdAt { get; set; }
        public double discountAmount { get => _discountAmount; set { _discountAmount = value; discountAmountSpecified = true; } }
        private double _discountAmount;
        [XmlIgnore] public bool discountAmountSpecified { get; set; }
        public double discountPercent { get => _discountPercent; set { _discountPercent = value; discountPercentSpecified = true; } }
        private double _discountPercent;
        [XmlIgnore] public bool discountPercentSpecified { get; set; }
        public int itemId { get => _itemId; set { _itemId = value; itemIdSpecified = true; } }
        private int _itemId;
        [XmlIgnore] public bool itemIdSpecified { get; set; }
        public string name { get; set; }
        public int orderId { get => _orderId; set { _orderId = value; orderIdSpecified = true; } }
        private int _orderId;
        [XmlIgnore] public bool orderIdSpecified { get; set; }
        public double originalPrice { get => _originalPrice; set { _originalPrice = value; originalPriceSpecified = true; } }
        private double _originalPrice;
        [XmlIgnore] public bool originalPriceSpecified { get; set; }
        /// <summary>
        /// When a line's reply has no parentItemId element, parentItemId reads 0 and
        /// parentItemIdSpecified is false, so test the flag rather than the value to find lines
        /// that have a parent.
        /// </summary>
        public int parentItemId { get => _parentItemId; set { _parentItemId = value; parentItemIdSpecified = true; } }
        private int _parentItemId;
        [XmlIgnore] public bool parentItemIdSpecified { get; set; }
        public double price { get => _price; set { _price = value; priceSpecified = true; } }
        private double _price;
        [XmlIgnore] public bool priceSpecified { get; set; }
        public double priceInclTax { get => _priceInclTax; set { _priceInclTax = value; priceInclTaxSpecified = true; } }
        private double _priceInclTax;
        [XmlIgnore] public bool priceInclTaxSpecified { get; set; }
        public int productId { get => _productId; set { _productId = value; productIdSpecified = true; } }
        private int _productId;
        [XmlIgnore] public bool productIdSpecified { get; set; }
        public string productType { get; set; }
        /// <summary>
        /// Quantities are doubles, so fractional values survive. Each one is optional on its own:
        /// qtyShipped can be absent while qtyOrdered is present.
        /// </summary>
        public double qtyCanceled { get => _qtyCanceled; set { _qtyCanceled = value; qtyCanceledSpecified = true; } }
        private double _qtyCanceled;
        [XmlIgnore] public bool qtyCanceledSpecified { get; set; }
        public double qtyInvoiced { get => _qtyInvoiced; set { _qtyInvoiced = value; qtyInvoicedSpecified = true; } }
        private double _qtyInvoiced;
        [XmlIgnore] public bool qtyInvoicedSpecified { get; set; }
        public double qtyOrdered { get => _qtyOrdered; set { _qtyOrdered = value; qtyOrderedSpecified = true; } }
        private double _qtyOrdered;
        [XmlIgnore] public bool qtyOrderedSpecified { get; set; }
        public double qtyRefunded { get => _qtyRefunded; set { _qtyRefunded = value; qtyRefundedSpecified = true; } }
        private double _qtyRefunded;
        [XmlIgnore] public bool qtyRefundedSpecified { get; set; }
        public double qtyShipped { get => _qtyShipped; set { _qtyShipped = value; qtyShippedSpecified = true; } }
        private double _qtyShipped;
        [XmlIgnore] public bool qtyShippedSpecified { get; set; }
        public double rowTotal { get => _rowTotal; set { _rowTotal = value; rowTotalSpecified = true; } }
        private double _rowTotal;
        [XmlIgnore] public bool rowTotalSpecified { get; set; }
        public double rowTotalInclTax { get => _rowTotalInclTax; set { _rowTotalInclTax = value; rowTotalInclTaxSpecified = true; } }
        private double _rowTotalInclTax;
        [XmlIgnore] public bool rowTotalInclTaxSpecified { get; set; }
        public double rowWeight { get => _rowWeight; set { _rowWeight = value; rowWeightSpecified = true; } }
        private double _rowWeight;
        [XmlIgnore] public bool rowWeightSpecified { get; set; }
        /// <summary>
        /// Strings have no flag: a missing element simply leaves them null, as with name and
        /// productType.
        /// </summary>
        public string sku { get; set; }
        public double taxAmount { get => _taxAmount; set { _taxAmount = value; taxAmountSpecified = true; } }
        private double _taxAmount;
        [XmlIgnore] public bool taxAmountSpecified { get; set; }
        public double taxPercent { get => _taxPercent; set { _taxPercent = value; taxPercentSpecified = true; } }
        private double _taxPercent;
        [XmlIgnore] public bool taxPercentSpecified { get; set; }
        public string updatedAt { get; set; }
        public double weight { get => _weight; set { _weight = value; weightSpecified = true; } }
        private double _weight;
        [XmlIgnore] public bool weightSpecified { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataOrderAddressInterface
    {
        /// <summary>
        /// Shared by the order's billingAddress and the shipping address under extensionAttributes,
        /// so both read with the same rules.
        /// </summary>
        public string addressType { get; set; }
        public string city { get; set; }
        public string company { get; set; }
        public string countryId { get; set; }
        /// <summary>
        /// Optional like the other ints here: 0 with the flag false means the element was absent.
        /// </summary>
        public int customerAddressId { get => _customerAddressId; set { _customerAddressId = value; customerAddressIdSpecified = true; } }
        private int _customerAddressId;
        [XmlIgnore] public bool customerAddressIdSpecified { get; set; }
        public int customerId { get => _customerId; set { _customerId = value; customerIdSpecified = true; } }
        private int _customerId;
        [XmlIgnore] public bool customerIdSpecified { get; set; }
        public string email { get; set; }
        public int entityId { get => _entityId; set { _entityId = value; entityIdSpecified = true; } }
        private int _entityId;
        [XmlIgnore] public bool entityIdSpecified { get; set; }
        public string fax { get; set; }
        public string firstname { get; set; }
        public string lastname { get; set; }
        public string middlename { get; set; }
        public int parentId { get => _parentId; set { _parentId = value; parentIdSpecified = true; } }
        private int _parentId;
        [XmlIgnore] public bool parentIdSpecified { get; set; }
        /// <summary>
        /// A string, so leading zeros and letters in postcodes are kept exactly as sent.
        /// </summary>
        public string postcode { get; set; }
        public string prefix { get; set; }
        public string region { get; set; }
        public string regionCode { get; set; }
        public int regionId { get => _regionId; set { _regionId = value; regionIdSpecified = true; } }
        private int _regionId;
        [XmlIgnore] public bool regionIdSpecified { get; set; }
        /// <summary>
        /// Each street line is one &lt;item&gt; inside &lt;street&gt;, in document order; null when
        /// no street element was sent.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public string[] street { get; set; }
        public string suffix { get; set; }
        public string telephone { get; set; }
        public string vatId { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataOrderPaymentInterface
    {
        /// <summary>
        /// Read as a flat list of strings, one per &lt;item&gt;, in the order they appear in the
        /// reply.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public string[] additionalInformation { get; set; }
        /// <summary>
        /// Payment amounts use the same Specified pattern as the order totals, so an absent amount
        /// reads 0 with its flag false.
        /// </summary>
        public double amountOrdered { get => _amountOrdered; set { _amountOrdered = value; amountOrderedSpecified = true; } }
        private double _amountOrdered;
        [XmlIgnore] public bool amountOrderedSpecified { get; set; }
        public double amountPaid { get => _amountPaid; set { _amountPaid = value; amountPaidSpecified = true; } }
        private double _amountPaid;
        [XmlIgnore] public bool amountPaidSpecified { get; set; }
        public double baseAmountOrdered { get => _baseAmountOrdered; set { _baseAmountOrdered = value; baseAmountOrderedSpecified = true; } }
        private double _baseAmountOrdered;
        [XmlIgnore] public bool baseAmountOrderedSpecified { get; set; }
        public double baseAmountPaid { get => _baseAmountPaid; set { _baseAmountPaid = value; baseAmountPaidSpecified = true; } }
        private double _baseAmountPaid;
        [XmlIgnore] public bool baseAmountPaidSpecified { get; set; }
        public string ccLast4 { get; set; }
        public int entityId { get => _entityId; set { _entityId = value; entityIdSpecified = true; } }
        private int _entityId;
        [XmlIgnore] public bool entityIdSpecified { get; set; }
        public string lastTransId { get; set; }
        /// <summary>
        /// The payment method as a plain string, null when absent.
        /// </summary>
        public string method { get; set; }
        public int parentId { get => _parentId; set { _parentId = value; parentIdSpecified = true; } }
        private int _parentId;
        [XmlIgnore] public bool parentIdSpecified { get; set; }
        public double shippingAmount { get => _shippingAmount; set { _shippingAmount = value; shippingAmountSpecified = true; } }
        private double _shippingAmount;
        [XmlIgnore] public bool shippingAmountSpecified { get; set; }
    }

    /// <summary>
    /// Order comment; for salesOrderManagementV1AddComment the shop needs comment, isVisibleOnFront and
    /// parentId.
    /// </summary>
    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataOrderStatusHistoryInterface
    {
        /// <summary>
        /// comment is a plain string and is omitted from a request when null.
        /// </summary>
        public string comment { get; set; }
        public string createdAt { get; set; }
        public int entityId { get => _entityId; set { _entityId = value; entityIdSpecified = true; } }
        private int _entityId;
        [XmlIgnore] public bool entityIdSpecified { get; set; }
        public string entityName { get; set; }
        /// <summary>
        /// Written only after assignment; reading a reply without it gives 0 with
        /// isCustomerNotifiedSpecified false.
        /// </summary>
        public int isCustomerNotified { get => _isCustomerNotified; set { _isCustomerNotified = value; isCustomerNotifiedSpecified = true; } }
        private int _isCustomerNotified;
        [XmlIgnore] public bool isCustomerNotifiedSpecified { get; set; }
        /// <summary>
        /// Must be assigned to be sent. Assign 0 explicitly for a comment that is not shown on the
        /// storefront, because an unassigned member is left out altogether.
        /// </summary>
        public int isVisibleOnFront { get => _isVisibleOnFront; set { _isVisibleOnFront = value; isVisibleOnFrontSpecified = true; } }
        private int _isVisibleOnFront;
        [XmlIgnore] public bool isVisibleOnFrontSpecified { get; set; }
        /// <summary>
        /// Same rule: parentId is sent only once assigned, even when the value is 0.
        /// </summary>
        public int parentId { get => _parentId; set { _parentId = value; parentIdSpecified = true; } }
        private int _parentId;
        [XmlIgnore] public bool parentIdSpecified { get; set; }
        public string status { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataOrderExtensionInterface
    {
        /// <summary>
        /// One entry per shipping assignment; the array may be null or empty, so do not index it
        /// blindly.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public SalesDataShippingAssignmentInterface[] shippingAssignments { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataShippingAssignmentInterface
    {
        public SalesDataShippingInterface shipping { get; set; }
        /// <summary>
        /// Optional: 0 with stockIdSpecified false when the reply has no stockId.
        /// </summary>
        public int stockId { get => _stockId; set { _stockId = value; stockIdSpecified = true; } }
        private int _stockId;
        [XmlIgnore] public bool stockIdSpecified { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.Catalog)]
    public partial class SalesDataShippingInterface
    {
        /// <summary>
        /// Same address DTO as the order's billingAddress.
        /// </summary>
        public SalesDataOrderAddressInterface address { get; set; }
        public string method { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.ShipOrder)]
    public partial class SalesDataShipmentItemCreationInterface
    {
        /// <summary>
        /// Neither member has a Specified flag, so both are always written; an unassigned qty goes
        /// out as 0.
        /// </summary>
        public int orderItemId { get; set; }
        public double qty { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.ShipOrder)]
    public partial class SalesDataShipmentCommentCreationInterface
    {
        public string comment { get; set; }
        /// <summary>
        /// Unlike isVisibleOnFront on the order comment DTO, this one has no flag and is always
        /// written, as 0 if never assigned.
        /// </summary>
        public int isVisibleOnFront { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.ShipOrder)]
    public partial class SalesDataShipmentTrackCreationInterface
    {
        /// <summary>
        /// All three are plain strings, and each is omitted from the request when null.
        /// </summary>
        public string trackNumber { get; set; }
        public string title { get; set; }
        public string carrierCode { get; set; }
    }
}
