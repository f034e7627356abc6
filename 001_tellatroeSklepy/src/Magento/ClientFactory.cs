/*
 * Builds typed Magento SOAP clients and attaches an admin bearer token to them. Create first tries
 * each client's parameterless constructor; if that throws, GetManualBindings picks an endpoint by
 * the client type's name, joining the server address, a services path and the store view name, and
 * adds the logging inspector. Unless told not to, Create then has AdminToken request a fresh admin
 * token through a second client from this same factory and put it in an Authorization header on
 * the channel's operation context. Helper holds static state shared across calls: the last server
 * used, the tokens per server and the store view name used for token requests.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using tellatro.e_Sklepy.Helpers;
using tellatro.e_Sklepy.Magento.Proxy;
using Soneta.Business.Db;

namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// T is the generated client class and TP its service contract; the new() constraint is what
    /// lets Create try the parameterless constructor first.
    /// </summary>
    public class ClientFactory<T, TP> where T : ClientBase<TP>, new() where TP : class
    {
        public string Admin = "";
        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each client type keeps
        /// its own view name. Create overwrites it on every call and GetManualBindings reads it, so
        /// Create must set it first.
        /// </summary>
        private static string DefaultView;

        /// <summary>
        /// Shared services path: the product, attribute repository, order, order management and
        /// stock clients all use this one address, so a single endpoint lists several services.
        /// </summary>
        private static readonly string MagentoServices =
            @"/soap/DefaultView?services=catalogProductRepositoryV1,catalogProductAttributeTypesListV1,catalogProductAttributeRepositoryV1,catalogProductTypeListV1,salesOrderRepositoryV1,salesOrderManagementV1,catalogInventoryStockRegistryV1";

        private static readonly string CatalogCategoryRepositoryServices =
            @"/soap/DefaultView?services=catalogCategoryRepositoryV1";


        private static readonly string QuotePaymentMethodManagementServices =
            @"/soap/DefaultView?services=quotePaymentMethodManagementV1";

        private static readonly string QuoteShippingMethodManagementServices =
            @"/soap/DefaultView?services=quoteShippingMethodManagementV1";

        private static readonly string IntegrationAdminTokenServices =
            @"/soap/DefaultView?services=integrationAdminTokenServiceV1";

        private static readonly string CatalogCategoryManagementServices =
            @"/soap/DefaultView?services=catalogCategoryManagementV1";

        private static readonly string CatalogAttributeSetServices =
            @"/soap/DefaultView?services=catalogAttributeSetRepositoryV1,catalogAttributeSetManagementV1";

        private static readonly string CatalogAttributeSetManagementServices =
            @"/soap/DefaultView?services=catalogAttributeSetManagementV1";

        private static readonly string CatalogProductAttributeManagement =
            @"/soap/DefaultView?services=catalogProductAttributeManagementV1";

        private static readonly string CatalogAttributeGroup =
            @"/soap/DefaultView?services=catalogProductAttributeGroupRepositoryV1";

        private static readonly string SalesShipOrderService =
            @"/soap/DefaultView?services=salesShipOrderV1";

        /// <summary>
        /// Builds a client by hand when the configured constructor fails. The type argument is not
        /// read; the case is chosen by the simple name of T. A name that matches no case leaves the
        /// result null, and then no inspector is added.
        /// </summary>
        private static T GetManualBindings(Type type, string url, bool saveLog, string logPath = "")
        {
            T client = default(T);
            // Message size and reader quotas are raised to their maximum so large catalog or order
            // replies are not rejected by the default 65536-byte limit.
            BasicHttpBinding sourceBinding =
                new BasicHttpBinding {MaxReceivedMessageSize = int.MaxValue, ReaderQuotas = XmlDictionaryReaderQuotas.Max};
            // An address containing "https" anywhere switches to transport (TLS) security with no
            // client credential at the HTTP level; other addresses keep the binding's default of
            // no security.
            if (url.Contains("https"))
            {
                sourceBinding.Security.Mode = BasicHttpSecurityMode.Transport;
                sourceBinding.Security.Message = new BasicHttpMessageSecurity
                {
                    ClientCredentialType = BasicHttpMessageCredentialType.Certificate,
                    AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default
                };
                sourceBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
                sourceBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            }

            // Endpoint for the cases that share MagentoServices. "DefaultView" in every path is
            // replaced by the view name, e.g. view "default" turns "/soap/DefaultView?services=x"
            // into "/soap/default?services=x", appended to the trimmed server address.
            EndpointAddress selectedEndpointAddress = new EndpointAddress(url + MagentoServices.Replace("DefaultView",
                                                        DefaultView));
            // Each case casts with "as T"; because the name already matched, the cast returns the
            // same object rather than null.
            switch (typeof(T).Name)
            {
                // Clients outside the shared path get an address that names only their own service
                // or services.
                case "catalogProductAttributeGroupRepositoryV1PortTypeClient":
                    client =
                        new catalogProductAttributeGroupRepositoryV1PortTypeClient(sourceBinding,
                            new EndpointAddress(url + CatalogAttributeGroup.Replace("DefaultView", DefaultView))) as
                            T;
                    break;
                case "catalogProductAttributeManagementV1PortTypeClient":
                    client =
                        new catalogProductAttributeManagementV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                                                                  CatalogProductAttributeManagement
                                                                                                                      .Replace(
                                                                                                                          "DefaultView",
                                                                                                                          DefaultView))) as
                            T;
                    break;
                case "catalogAttributeSetManagementV1PortTypeClient":
                    client =
                        new catalogAttributeSetManagementV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                                                             CatalogAttributeSetManagementServices
                                                                                                                 .Replace(
                                                                                                                     "DefaultView",
                                                                                                                     DefaultView))) as
                            T;
                    break;
                case "catalogAttributeSetRepositoryV1PortTypeClient":
                    client =
                        new catalogAttributeSetRepositoryV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                                                             CatalogAttributeSetServices
                                                                                                                 .Replace(
                                                                                                                     "DefaultView",
                                                                                                                     DefaultView))) as
                            T;
                    break;
                case "catalogCategoryManagementV1PortTypeClient":
                    client =
                        new catalogCategoryManagementV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                          CatalogCategoryManagementServices.Replace(
                                                                              "DefaultView", DefaultView))) as T;
                    break;
                // This case, like the product, order, order management and stock cases, uses the
                // shared endpoint built above.
                case "catalogProductAttributeRepositoryV1PortTypeClient":

                    client =
                        new catalogProductAttributeRepositoryV1PortTypeClient(sourceBinding, selectedEndpointAddress) as
                            T;
                    break;
                case "catalogCategoryRepositoryV1PortTypeClient":
                    client =
                        new catalogCategoryRepositoryV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                          CatalogCategoryRepositoryServices.Replace(
                                                                              "DefaultView", DefaultView))) as T;
                    break;
                case "catalogProductRepositoryV1PortTypeClient":
                    client =
                        new catalogProductRepositoryV1PortTypeClient(sourceBinding, selectedEndpointAddress) as T;
                    break;
                case "integrationAdminTokenServiceV1PortTypeClient":
                    client =
                        new integrationAdminTokenServiceV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                                                            IntegrationAdminTokenServices
                                                                                                                .Replace(
                                                                                                                    "DefaultView",
                                                                                                                    DefaultView))) as
                            T;
                    break;
                case "salesOrderRepositoryV1PortTypeClient":
                    client = new salesOrderRepositoryV1PortTypeClient(sourceBinding, selectedEndpointAddress) as T;
                    break;
                case "salesOrderManagementV1PortTypeClient":
                    client =
                        new salesOrderManagementV1PortTypeClient(sourceBinding, selectedEndpointAddress) as T;
                    break;
                case "catalogInventoryStockRegistryV1PortTypeClient":
                    client = new catalogInventoryStockRegistryV1PortTypeClient(sourceBinding, selectedEndpointAddress) as T;
                    break;
                case "quoteShippingMethodManagementV1PortTypeClient":
                    client =
                        new quoteShippingMethodManagementV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                                                              QuoteShippingMethodManagementServices
                                                                                                                  .Replace(
                                                                                                                      "DefaultView",
                                                                                                                      DefaultView))) as
                            T;
                    break;
                case "quotePaymentMethodManagementV1PortTypeClient":
                    client =
                        new quotePaymentMethodManagementV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                                                             QuotePaymentMethodManagementServices
                                                                                                                 .Replace(
                                                                                                                     "DefaultView",
                                                                                                                     DefaultView))) as
                            T;
                    break;
                case "salesShipOrderV1PortTypeClient":
                    client =
                        new salesShipOrderV1PortTypeClient(sourceBinding, new EndpointAddress(url +
                                                                                                             SalesShipOrderService
                    .Replace(
                        "DefaultView",
                        DefaultView))) as
                            T;
                    break;
            }

            // The inspector receives the logging flag and file path. Only clients built here get
            // it; clients from the parameterless constructor do not.
            CustomInspectorBehavior customInspectorBehavior = new CustomInspectorBehavior(saveLog, logPath);

            client?.Endpoint.Behaviors.Add(customInspectorBehavior);

            return client;
        }


        /// <summary>
        /// withAuthenticate false skips the token header. GetToken relies on this so that building
        /// the token client does not start another token request.
        /// </summary>
        internal static T Create(ICredentials credentials, string defaultView, bool saveLog, string logPath = "", bool withAuthenticate = true)
        {
            // Has to come before GetManualBindings, which reads this field for the endpoint path.
            DefaultView = defaultView;
            T client = default(T);
            try
            {
                // A generated WCF client's parameterless constructor needs a matching endpoint in
                // the application configuration and throws without one. The exception is swallowed
                // and manual binding is used instead.
                client = new T();
            }
            catch
            {
                client = default(T);
            }

            // Slashes are trimmed from both ends because every services path starts with "/"; a
            // server stored as "host/" by MagentoCredentials becomes "host".
            if (client == null)
                client =
                    GetManualBindings(
                        typeof(T), credentials.Server.Trim(new[] {'/'}),saveLog, logPath);

            // A new admin token is requested on every call and attached to this client's channel.
            if(withAuthenticate)
                AdminToken.ModifyHeader(client.InnerChannel, credentials);
            // Static and shared by all client types: it holds the server of the most recent
            // Create.
            Helper.MagentoUrl = credentials.Server;
            return client;
        }




        /// <summary>
        /// Keeps the credentials of the latest ModifyHeader call in static fields that GetToken
        /// reads; each call replaces the values from the previous one.
        /// </summary>
        private class AdminToken
        {
            private static string admin, admin_pass, server;
            private static AdminToken _adminToken;
            private AdminToken()
            {
            }

            /// <summary>
            /// Each read sends a new token request; Helper.AdminTokens is written here but never
            /// read. For a new server key, a null first result triggers a second request for the
            /// stored value. For an existing key, the entry is simply overwritten with the result.
            /// </summary>
            private string Token
            {
                get
                {
                    string userToken = GetToken();
                    if (!Helper.AdminTokens.ContainsKey(server))
                        Helper.AdminTokens.Add(server, userToken ?? GetToken());
                    else
                        Helper.AdminTokens[server] = userToken;
                    return userToken;
                }
            }

            /// <summary>
            /// Built through this same factory with withAuthenticate false, so the token client
            /// needs no token itself, and with logging off. The view name comes from
            /// Helper.DefaultView, not the caller's view.
            /// </summary>
            private static string GetToken()
            {
                var client =
                    ClientFactory<integrationAdminTokenServiceV1PortTypeClient, integrationAdminTokenServiceV1PortType>
                        .Create(new MagentoCredentials(server, admin, admin_pass),
                            Helper.DefaultView, false,"", false);
                var tokenRequest = new IntegrationAdminTokenServiceV1CreateAdminAccessTokenRequest()
                {
                    username = admin,
                    password = admin_pass
                };
                IntegrationAdminTokenServiceV1CreateAdminAccessTokenResponse
                    tokenResponse;
                string token;
                try
                {
                    tokenResponse =
                        client
                            .integrationAdminTokenServiceV1CreateAdminAccessToken(tokenRequest);
                }
                catch (Exception e)
                {
                    // Rethrows with a message built from the failure by ExceptionHelper; the
                    // original exception is not attached as the inner exception.
                    throw new Exception(ExceptionHelper.ModifyExceptionWhenWrongCredentials(e));
                }
                token = tokenResponse.result;
                return token;
            }
            /// <summary>
            /// Lazily created single instance; it carries no instance state of its own.
            /// </summary>
            private static AdminToken GetAdminToken() => _adminToken ?? (_adminToken = new AdminToken());
            /// <summary>
            /// Order matters: the static credentials must be assigned before Token is read, because
            /// GetToken uses them.
            /// </summary>
            internal static void ModifyHeader(IClientChannel innerChannel, ICredentials credentials)
            {
                admin = credentials.User;
                admin_pass = credentials.Password;
                server = credentials.Server;
                var userToken = GetAdminToken().Token;
                HttpRequestMessageProperty requestMessageProperty = new HttpRequestMessageProperty();
                requestMessageProperty.Headers.Add("Authorization", "Bearer " + userToken);
                // Creating the scope makes a new operation context for this channel current on the
                // calling thread. It is not disposed, so the Authorization header set below goes
                // out with calls made on this thread afterwards, until another scope replaces it.
                OperationContextScope scope = new OperationContextScope(innerChannel);
                OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] =
                    requestMessageProperty;
            }
        }
    }



    /// <summary>
    /// Static values shared between factory calls and any other code that reads them.
    /// </summary>
    public class Helper
    {
        public static string MagentoUrl;
        /// <summary>
        /// Store view name that GetToken passes when it builds the token client.
        /// </summary>
        public static string DefaultView;

        /// <summary>
        /// Lazily splits a list into consecutive chunks of at most nSize items. For example, 250
        /// items with nSize 100 give chunks of 100, 100 and 50, and an empty list yields nothing.
        /// nSize must be positive, because the index advances by it.
        /// </summary>
        public static IEnumerable<List<T>> SplitList<T>(List<T> nodes, int nSize = 100)
        {
            for (var i = 0; i < nodes.Count; i += nSize)
            {
                yield return nodes.GetRange(i, Math.Min(nSize, nodes.Count - i));
            }
        }
        /// <summary>
        /// Latest admin token per server address, written by AdminToken.Token.
        /// </summary>
        public static  Dictionary<string, string> AdminTokens = new Dictionary<string, string>();

    }
}
