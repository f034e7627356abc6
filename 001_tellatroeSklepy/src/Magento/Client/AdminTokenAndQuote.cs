/*
 * Sends three Magento SOAP calls: one trades admin credentials for an access token, and two list a
 * cart's payment methods and its shipping methods. Each client has a public method that takes the
 * plain request DTO and wraps it in the matching <op>Request1 message. That method then calls the
 * client's own explicit interface member, which passes a lambda over the channel to the base
 * class's Invoke. It returns the body DTO taken from the <op>Response1 reply. The three clients
 * share no state, and each is built either from a binding and endpoint address or through the base
 * class's parameterless constructor.
 */
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml.Serialization;

// Magento SOAP: admin token and the cart's payment and shipping methods.
// Shapes follow the service contracts: one port type per service with the operations the jobs
// call, unwrapped message contracts <op>Request1/<op>Response1 whose body element is <op>Request or
// <op>Response, and DTOs whose arrays are written as <name><item>...</item></name>. An optional value
// member is sent only when its xxxSpecified flag is set; assigning the value sets the flag. On the
// wire every element is in the service namespace (see MagentoSoapFormatter).
namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// Admin token service: username and password give the token sent later as "Authorization: Bearer".
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.AdminToken, ConfigurationName = "integrationAdminTokenServiceV1PortType")]
    public interface integrationAdminTokenServiceV1PortType
    {
        /// <summary>
        /// The Action string goes out as the request's SOAP action, and ReplyAction "*" accepts the
        /// reply whatever action it carries, so only the reply body's shape matters.
        /// XmlSerializerFormat makes XmlSerializer write the DTOs, and it is XmlSerializer that
        /// honours the XmlType, XmlArrayItem, XmlIgnore and xxxSpecified conventions used below.
        /// </summary>
        [OperationContract(Action = "integrationAdminTokenServiceV1CreateAdminAccessToken", ReplyAction = "*")]
        [XmlSerializerFormat]
        integrationAdminTokenServiceV1CreateAdminAccessTokenResponse1 integrationAdminTokenServiceV1CreateAdminAccessToken(integrationAdminTokenServiceV1CreateAdminAccessTokenRequest1 request);
    }

    public partial class integrationAdminTokenServiceV1PortTypeClient : MagentoClientBase<integrationAdminTokenServiceV1PortType>, integrationAdminTokenServiceV1PortType
    {
        /// <summary>
        /// Relies on the base class's parameterless constructor, so binding and address come from
        /// wherever that constructor takes them.
        /// </summary>
        public integrationAdminTokenServiceV1PortTypeClient()
        {
        }

        /// <summary>
        /// Binding and address go unchanged to the base class, so the caller picks transport and
        /// URL.
        /// </summary>
        public integrationAdminTokenServiceV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// This explicit implementation is reachable only through the interface type. It runs the
        /// port-type call on a channel by way of the base class's Invoke.
        /// </summary>
        integrationAdminTokenServiceV1CreateAdminAccessTokenResponse1 integrationAdminTokenServiceV1PortType.integrationAdminTokenServiceV1CreateAdminAccessToken(integrationAdminTokenServiceV1CreateAdminAccessTokenRequest1 request) => Invoke(channel => channel.integrationAdminTokenServiceV1CreateAdminAccessToken(request));

        /// <summary>
        /// Public entry point. It wraps the DTO in the Request1 message and casts this to the port
        /// type, because the explicit member above is not visible on the class type. It then
        /// returns the DTO found in the reply body, so callers never touch message contracts.
        /// </summary>
        public IntegrationAdminTokenServiceV1CreateAdminAccessTokenResponse integrationAdminTokenServiceV1CreateAdminAccessToken(IntegrationAdminTokenServiceV1CreateAdminAccessTokenRequest integrationAdminTokenServiceV1CreateAdminAccessTokenRequest) =>
            ((integrationAdminTokenServiceV1PortType)this).integrationAdminTokenServiceV1CreateAdminAccessToken(new integrationAdminTokenServiceV1CreateAdminAccessTokenRequest1(integrationAdminTokenServiceV1CreateAdminAccessTokenRequest)).integrationAdminTokenServiceV1CreateAdminAccessTokenResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class integrationAdminTokenServiceV1CreateAdminAccessTokenRequest1
    {
        /// <summary>
        /// With IsWrapped false, this DTO is written directly under the SOAP body, named after this
        /// field and placed in the admin token namespace. Renaming the field would rename the
        /// element the service receives.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AdminToken, Order = 0)]
        public IntegrationAdminTokenServiceV1CreateAdminAccessTokenRequest integrationAdminTokenServiceV1CreateAdminAccessTokenRequest;

        /// <summary>
        /// The empty form lets the message be created first and its body assigned afterwards.
        /// </summary>
        public integrationAdminTokenServiceV1CreateAdminAccessTokenRequest1() { }

        /// <summary>
        /// Stores the caller's DTO as the only body member, with no checks.
        /// </summary>
        public integrationAdminTokenServiceV1CreateAdminAccessTokenRequest1(IntegrationAdminTokenServiceV1CreateAdminAccessTokenRequest integrationAdminTokenServiceV1CreateAdminAccessTokenRequest) { this.integrationAdminTokenServiceV1CreateAdminAccessTokenRequest = integrationAdminTokenServiceV1CreateAdminAccessTokenRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class integrationAdminTokenServiceV1CreateAdminAccessTokenResponse1
    {
        /// <summary>
        /// The reply's body element is read into this field by its name and the admin token
        /// namespace, so both must match what the service sends.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.AdminToken, Order = 0)]
        public IntegrationAdminTokenServiceV1CreateAdminAccessTokenResponse integrationAdminTokenServiceV1CreateAdminAccessTokenResponse;

        public integrationAdminTokenServiceV1CreateAdminAccessTokenResponse1() { }

        public integrationAdminTokenServiceV1CreateAdminAccessTokenResponse1(IntegrationAdminTokenServiceV1CreateAdminAccessTokenResponse integrationAdminTokenServiceV1CreateAdminAccessTokenResponse) { this.integrationAdminTokenServiceV1CreateAdminAccessTokenResponse = integrationAdminTokenServiceV1CreateAdminAccessTokenResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AdminToken)]
    public partial class IntegrationAdminTokenServiceV1CreateAdminAccessTokenRequest
    {
        /// <summary>
        /// Username and password are strings with no Specified flag, so a null value is left out of
        /// the request rather than sent as an empty element.
        /// </summary>
        public string username { get; set; }
        public string password { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.AdminToken)]
    public partial class IntegrationAdminTokenServiceV1CreateAdminAccessTokenResponse
    {
        /// <summary>
        /// The token string itself. This DTO carries nothing else, such as an expiry, so the caller
        /// must keep the string for later calls.
        /// </summary>
        public string result { get; set; }
    }

    /// <summary>
    /// Payment methods available for a cart.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.PaymentMethods, ConfigurationName = "quotePaymentMethodManagementV1PortType")]
    public interface quotePaymentMethodManagementV1PortType
    {
        /// <summary>
        /// Lists the payment methods of the cart whose id the request carries.
        /// </summary>
        [OperationContract(Action = "quotePaymentMethodManagementV1GetList", ReplyAction = "*")]
        [XmlSerializerFormat]
        quotePaymentMethodManagementV1GetListResponse1 quotePaymentMethodManagementV1GetList(quotePaymentMethodManagementV1GetListRequest1 request);
    }

    public partial class quotePaymentMethodManagementV1PortTypeClient : MagentoClientBase<quotePaymentMethodManagementV1PortType>, quotePaymentMethodManagementV1PortType
    {
        public quotePaymentMethodManagementV1PortTypeClient()
        {
        }

        public quotePaymentMethodManagementV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Takes the same channel route as the token call, through the base class's Invoke.
        /// </summary>
        quotePaymentMethodManagementV1GetListResponse1 quotePaymentMethodManagementV1PortType.quotePaymentMethodManagementV1GetList(quotePaymentMethodManagementV1GetListRequest1 request) => Invoke(channel => channel.quotePaymentMethodManagementV1GetList(request));

        /// <summary>
        /// Wraps the cartId request and unwraps the list reply, so callers receive the DTO holding
        /// the method array.
        /// </summary>
        public QuotePaymentMethodManagementV1GetListResponse quotePaymentMethodManagementV1GetList(QuotePaymentMethodManagementV1GetListRequest quotePaymentMethodManagementV1GetListRequest) =>
            ((quotePaymentMethodManagementV1PortType)this).quotePaymentMethodManagementV1GetList(new quotePaymentMethodManagementV1GetListRequest1(quotePaymentMethodManagementV1GetListRequest)).quotePaymentMethodManagementV1GetListResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class quotePaymentMethodManagementV1GetListRequest1
    {
        /// <summary>
        /// The body element is named after this field and lies in the payment methods namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.PaymentMethods, Order = 0)]
        public QuotePaymentMethodManagementV1GetListRequest quotePaymentMethodManagementV1GetListRequest;

        public quotePaymentMethodManagementV1GetListRequest1() { }

        public quotePaymentMethodManagementV1GetListRequest1(QuotePaymentMethodManagementV1GetListRequest quotePaymentMethodManagementV1GetListRequest) { this.quotePaymentMethodManagementV1GetListRequest = quotePaymentMethodManagementV1GetListRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class quotePaymentMethodManagementV1GetListResponse1
    {
        /// <summary>
        /// The reply body must carry an element of this field's name in the payment methods
        /// namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.PaymentMethods, Order = 0)]
        public QuotePaymentMethodManagementV1GetListResponse quotePaymentMethodManagementV1GetListResponse;

        public quotePaymentMethodManagementV1GetListResponse1() { }

        public quotePaymentMethodManagementV1GetListResponse1(QuotePaymentMethodManagementV1GetListResponse quotePaymentMethodManagementV1GetListResponse) { this.quotePaymentMethodManagementV1GetListResponse = quotePaymentMethodManagementV1GetListResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.PaymentMethods)]
    public partial class QuotePaymentMethodManagementV1GetListRequest
    {
        /// <summary>
        /// An int with no Specified flag is always written, so a cartId that was never assigned
        /// goes out as 0 instead of being left out.
        /// </summary>
        public int cartId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.PaymentMethods)]
    public partial class QuotePaymentMethodManagementV1GetListResponse
    {
        /// <summary>
        /// Read from &lt;result&gt;&lt;item&gt;…&lt;/item&gt;&lt;/result&gt;. An empty result
        /// element gives an empty array, while a reply without the element leaves the property
        /// null.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public QuoteDataPaymentMethodInterface[] result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.PaymentMethods)]
    public partial class QuoteDataPaymentMethodInterface
    {
        /// <summary>
        /// The code identifies the method, and the title is its display text.
        /// </summary>
        public string code { get; set; }
        public string title { get; set; }
    }

    /// <summary>
    /// Shipping methods available for a cart.
    /// </summary>
    [ServiceContract(Namespace = MagentoNamespaces.ShippingMethods, ConfigurationName = "quoteShippingMethodManagementV1PortType")]
    public interface quoteShippingMethodManagementV1PortType
    {
        /// <summary>
        /// Lists the shipping methods of the cart given in the request, together with their prices.
        /// </summary>
        [OperationContract(Action = "quoteShippingMethodManagementV1GetList", ReplyAction = "*")]
        [XmlSerializerFormat]
        quoteShippingMethodManagementV1GetListResponse1 quoteShippingMethodManagementV1GetList(quoteShippingMethodManagementV1GetListRequest1 request);
    }

    public partial class quoteShippingMethodManagementV1PortTypeClient : MagentoClientBase<quoteShippingMethodManagementV1PortType>, quoteShippingMethodManagementV1PortType
    {
        public quoteShippingMethodManagementV1PortTypeClient()
        {
        }

        public quoteShippingMethodManagementV1PortTypeClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        /// <summary>
        /// Same route through the base class's Invoke as the other clients.
        /// </summary>
        quoteShippingMethodManagementV1GetListResponse1 quoteShippingMethodManagementV1PortType.quoteShippingMethodManagementV1GetList(quoteShippingMethodManagementV1GetListRequest1 request) => Invoke(channel => channel.quoteShippingMethodManagementV1GetList(request));

        /// <summary>
        /// Wraps the cartId request and returns the DTO with the shipping method array.
        /// </summary>
        public QuoteShippingMethodManagementV1GetListResponse quoteShippingMethodManagementV1GetList(QuoteShippingMethodManagementV1GetListRequest quoteShippingMethodManagementV1GetListRequest) =>
            ((quoteShippingMethodManagementV1PortType)this).quoteShippingMethodManagementV1GetList(new quoteShippingMethodManagementV1GetListRequest1(quoteShippingMethodManagementV1GetListRequest)).quoteShippingMethodManagementV1GetListResponse;
    }

    [MessageContract(IsWrapped = false)]
    public partial class quoteShippingMethodManagementV1GetListRequest1
    {
        /// <summary>
        /// The body element is named after this field, in the shipping methods namespace.
        /// </summary>
        [MessageBodyMember(Namespace = MagentoNamespaces.ShippingMethods, Order = 0)]
        public QuoteShippingMethodManagementV1GetListRequest quoteShippingMethodManagementV1GetListRequest;

        public quoteShippingMethodManagementV1GetListRequest1() { }

        public quoteShippingMethodManagementV1GetListRequest1(QuoteShippingMethodManagementV1GetListRequest quoteShippingMethodManagementV1GetListRequest) { this.quoteShippingMethodManagementV1GetListRequest = quoteShippingMethodManagementV1GetListRequest; }
    }

    [MessageContract(IsWrapped = false)]
    public partial class quoteShippingMethodManagementV1GetListResponse1
    {
        [MessageBodyMember(Namespace = MagentoNamespaces.ShippingMethods, Order = 0)]
        public QuoteShippingMethodManagementV1GetListResponse quoteShippingMethodManagementV1GetListResponse;

        public quoteShippingMethodManagementV1GetListResponse1() { }

        public quoteShippingMethodManagementV1GetListResponse1(QuoteShippingMethodManagementV1GetListResponse quoteShippingMethodManagementV1GetListResponse) { this.quoteShippingMethodManagementV1GetListResponse = quoteShippingMethodManagementV1GetListResponse; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.ShippingMethods)]
    public partial class QuoteShippingMethodManagementV1GetListRequest
    {
        /// <summary>
        /// As in the payment list, cartId is always sent, and it goes out as 0 if never assigned.
        /// </summary>
        public int cartId { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = MagentoNamespaces.ShippingMethods)]
    public partial class QuoteShippingMethodManagementV1GetListResponse
    {
        /// <summary>
        /// The same array rule applies: the property is null when the reply has no result element.
        /// </summary>
        [XmlArrayItem("item", IsNullable = false)] public QuoteDataShippingMethodInterface[] result { get; set; }
    }

    [XmlType(Namespace = MagentoNamespaces.ShippingMethods)]
    public partial class QuoteDataShippingMethodInterface
    {
        /// <summary>
        /// carrierCode and methodCode together name one rate, and the two titles below are their
        /// display texts.
        /// </summary>
        public string carrierCode { get; set; }
        public string methodCode { get; set; }
        public string carrierTitle { get; set; }
        public string methodTitle { get; set; }
        /// <summary>
        /// XmlSerializer reads through this setter, so a reply that contains &lt;amount&gt; also
        /// sets amountSpecified. Without the element, amount stays 0 and the flag stays false,
        /// which separates a missing price from a real price of zero.
        /// </summary>
        public double amount { get => _amount; set { _amount = value; amountSpecified = true; } }
        private double _amount;
        /// <summary>
        /// XmlIgnore keeps the flag itself off the wire; XmlSerializer pairs it with amount by its
        /// name alone.
        /// </summary>
        [XmlIgnore] public bool amountSpecified { get; set; }
        /// <summary>
        /// baseAmount follows the same flag rule as amount.
        /// </summary>
        public double baseAmount { get => _baseAmount; set { _baseAmount = value; baseAmountSpecified = true; } }
        private double _baseAmount;
        [XmlIgnore] public bool baseAmountSpecified { get; set; }
        /// <summary>
        /// available reads false both when the reply says false and when it leaves the element out;
        /// availableSpecified tells the two cases apart.
        /// </summary>
        public bool available { get => _available; set { _available = value; availableSpecified = true; } }
        private bool _available;
        [XmlIgnore] public bool availableSpecified { get; set; }
    }
}
