/*
 * Endpoint behavior that attaches one ClientMessageInspector, created with the given log settings,
 * to a client runtime and exposes the inspector's last request and reply text. The service-side
 * and binding hooks do nothing.
 */
namespace tellatro.e_Sklepy.Magento.Proxy
{
    using System.ServiceModel.Channels;
    using System.ServiceModel.Description;
    using System.ServiceModel.Dispatcher;

    public class CustomInspectorBehavior : IEndpointBehavior
    {
        /// <summary>
        /// The behavior owns a single inspector, so LastRequestXml and LastResponseXml show the
        /// most recent message on any client the behavior is applied to.
        /// </summary>
        private readonly ClientMessageInspector clientMessageInspector;

        public string LastRequestXml { get => clientMessageInspector.LastRequestXml; }
        public string LastResponseXml { get => clientMessageInspector.LastResponseXml; }

        public CustomInspectorBehavior(bool saveLog, string logPath)
        {
            clientMessageInspector = new ClientMessageInspector(saveLog, logPath);
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {}

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {}

        public void Validate(ServiceEndpoint endpoint)
        {}

        /// <summary>
        /// WCF calls this while building the client, and from then on the inspector sees every
        /// message.
        /// </summary>
        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            clientRuntime.MessageInspectors.Add(clientMessageInspector);
        }
    }
}
