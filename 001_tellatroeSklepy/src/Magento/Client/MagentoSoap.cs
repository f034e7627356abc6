using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace tellatro.e_Sklepy.Magento
{
    /// <summary>
    /// XML namespaces of the shop's SOAP services as the service contracts name them. The message
    /// inspector (Proxy/ClientMessageInspector) rewrites "http://203.0.113.20/magento22/" to the
    /// shop URL and "/soap/default" to "/soap/{view}" on the way out, and back on the way in.
    /// </summary>
    public static class MagentoNamespaces
    {
        public const string Base = "http://203.0.113.20/magento22/soap/default?services=";

        public const string AdminToken = Base + "integrationAdminTokenServiceV1";
        public const string PaymentMethods = Base + "quotePaymentMethodManagementV1";
        public const string ShippingMethods = Base + "quoteShippingMethodManagementV1";
        public const string CategoryManagement = Base + "catalogCategoryManagementV1";
        public const string CategoryRepository = Base + "catalogCategoryRepositoryV1";
        public const string AttributeSets = Base + "catalogAttributeSetRepositoryV1%2CcatalogAttributeSetManagementV1";
        public const string AttributeSetManagement = Base + "catalogAttributeSetManagementV1";
        public const string AttributeGroups = Base + "catalogProductAttributeGroupRepositoryV1";
        public const string AttributeManagement = Base + "catalogProductAttributeManagementV1";
        public const string ShipOrder = Base + "salesShipOrderV1";

        /// <summary>
        /// Shared endpoint of the product, product-attribute, order, order-management and stock
        /// registry services; the DTOs they share (and the Framework* search types) carry it.
        /// </summary>
        public const string Catalog = Base +
            "catalogProductRepositoryV1%2CcatalogProductAttributeTypesListV1%2CcatalogProductAttributeRepositoryV1%2C" +
            "catalogProductTypeListV1%2CsalesOrderRepositoryV1%2CsalesOrderManagementV1%2CcatalogInventoryStockRegistryV1";
    }

    /// <summary>
    /// Base of the generated-style clients: hooks the Magento body formatter into every operation,
    /// so bodies are written and read the same way on .NET and on Mono.
    /// </summary>
    public abstract class MagentoClientBase<TChannel> : ClientBase<TChannel> where TChannel : class
    {
        /// <summary>
        /// Without an app.config client section the base constructor throws; ClientFactory relies on
        /// that to fall back to its manual binding.
        /// </summary>
        protected MagentoClientBase()
        {
            MagentoSoapFormatter.Attach(Endpoint);
        }

        protected MagentoClientBase(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
            MagentoSoapFormatter.Attach(Endpoint);
        }

        /// <summary>
        /// Calls the channel. The callers recognise the shop's errors (missing SKU, duplicate URL
        /// key) as a ProtocolException whose message holds the shop's error text, while a SOAP fault
        /// from the shop surfaces as FaultException (always so under Mono, whatever the reply's
        /// status or content type); the fault is therefore rethrown as ProtocolException with the
        /// fault's reason as its message and the fault as inner exception.
        /// </summary>
        protected TResult Invoke<TResult>(Func<TChannel, TResult> call)
        {
            try
            {
                return call(Channel);
            }
            catch (FaultException fault)
            {
                throw new ProtocolException(fault.Message, fault);
            }
        }
    }

    /// <summary>
    /// Document/literal body formatter for the Magento services. The request body is one element
    /// named after the message contract's body member (e.g. catalogProductRepositoryV1GetRequest) in
    /// the service namespace, and every element below it is qualified with that same namespace
    /// (Magento's schemas are elementFormDefault="qualified"), whatever namespace the DTO class
    /// declares for its XmlSerializer form. Replies are read by local name: the first element of the
    /// body is taken as the response, and the namespaces of it and of its descendants are ignored.
    /// Arrays are written and read as &lt;name&gt;&lt;item&gt;...&lt;/item&gt;&lt;/name&gt;; optional
    /// value members are written only when their xxxSpecified flag is set.
    /// </summary>
    public sealed class MagentoSoapFormatter : IClientMessageFormatter, IOperationBehavior
    {
        private static readonly ConcurrentDictionary<string, XmlSerializer> Serializers =
            new ConcurrentDictionary<string, XmlSerializer>();

        private readonly string _action;
        private readonly Type _requestType;
        private readonly MemberInfo _requestMember;
        private readonly XmlQualifiedName _requestElement;
        private readonly Type _replyType;
        private readonly MemberInfo _replyMember;
        private readonly XmlQualifiedName _replyElement;

        private MagentoSoapFormatter()
        {
        }

        private MagentoSoapFormatter(OperationDescription operation)
        {
            var request = operation.Messages.First(m => m.Direction == MessageDirection.Input);
            var reply = operation.Messages.First(m => m.Direction == MessageDirection.Output);
            _action = request.Action;
            _requestType = request.MessageType;
            _replyType = reply.MessageType;
            var requestPart = request.Body.Parts.Cast<MessagePartDescription>().Single();
            var replyPart = reply.Body.Parts.Cast<MessagePartDescription>().Single();
            _requestMember = requestPart.MemberInfo;
            _replyMember = replyPart.MemberInfo;
            _requestElement = new XmlQualifiedName(requestPart.Name, requestPart.Namespace);
            _replyElement = new XmlQualifiedName(replyPart.Name, replyPart.Namespace);
        }

        /// <summary>
        /// Replaces the serializer behaviours of every operation of the endpoint's contract with this
        /// formatter.
        /// </summary>
        internal static void Attach(ServiceEndpoint endpoint)
        {
            foreach (var operation in endpoint.Contract.Operations)
            {
                operation.Behaviors.Remove<XmlSerializerOperationBehavior>();
                operation.Behaviors.Remove<DataContractSerializerOperationBehavior>();
                if (operation.Behaviors.Find<MagentoSoapFormatter>() == null)
                    operation.Behaviors.Add(new MagentoSoapFormatter());
            }
        }

        #region IOperationBehavior

        void IOperationBehavior.AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        void IOperationBehavior.ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
            clientOperation.Formatter = new MagentoSoapFormatter(operationDescription);
            clientOperation.SerializeRequest = true;
            clientOperation.DeserializeReply = true;
        }

        void IOperationBehavior.ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
        }

        void IOperationBehavior.Validate(OperationDescription operationDescription)
        {
        }

        #endregion

        #region IClientMessageFormatter

        public Message SerializeRequest(MessageVersion messageVersion, object[] parameters)
        {
            var body = GetValue(_requestMember, parameters[0]);
            return Message.CreateMessage(messageVersion, _action, new BodyWriterImpl(body, _requestElement));
        }

        public object DeserializeReply(Message message, object[] parameters)
        {
            if (message.IsFault)
                throw new FaultException(MessageFault.CreateFault(message, int.MaxValue), message.Headers.Action);

            var reply = Activator.CreateInstance(_replyType);
            if (message.IsEmpty)
                return reply;
            using (var reader = message.GetReaderAtBodyContents())
            {
                reader.MoveToContent();
                if (reader.NodeType != XmlNodeType.Element)
                    return reply;
                var element = XElement.Load(reader.ReadSubtree());
                SetValue(_replyMember, reply, Deserialize(element, GetMemberType(_replyMember), _replyElement));
            }
            return reply;
        }

        #endregion

        /// <summary>
        /// Writes <paramref name="body"/> as the element <paramref name="element"/>, with all its
        /// descendants in the element's namespace.
        /// </summary>
        public static void Serialize(XmlWriter writer, object body, XmlQualifiedName element)
        {
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, element.Namespace);
            namespaces.Add("xsi", "http://www.w3.org/2001/XMLSchema-instance");
            namespaces.Add("xsd", "http://www.w3.org/2001/XMLSchema");
            GetSerializer(body.GetType(), element).Serialize(writer, body, namespaces);
        }

        /// <summary>
        /// Reads an element by local names only: the element and its descendants are moved into
        /// <paramref name="element"/>'s namespace and the root is renamed to it before reading.
        /// xsi:type attributes that name non-XSD types are dropped.
        /// </summary>
        public static object Deserialize(XElement source, Type type, XmlQualifiedName element)
        {
            XNamespace ns = element.Namespace;
            XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
            foreach (var e in source.DescendantsAndSelf().ToList())
            {
                e.Name = ns + e.Name.LocalName;
                var xsiType = e.Attribute(xsi + "type");
                if (xsiType != null && !IsXsdType(e, xsiType.Value))
                    xsiType.Remove();
            }
            source.Name = ns + element.Name;
            using (var reader = source.CreateReader())
            {
                return GetSerializer(type, element).Deserialize(reader);
            }
        }

        private static bool IsXsdType(XElement element, string qname)
        {
            var colon = qname.IndexOf(':');
            var prefix = colon < 0 ? string.Empty : qname.Substring(0, colon);
            var ns = element.GetNamespaceOfPrefix(prefix);
            return ns != null && ns.NamespaceName == "http://www.w3.org/2001/XMLSchema";
        }

        /// <summary>
        /// One serializer per type and element, cached: serializers built with overrides are not
        /// cached by the framework.
        /// </summary>
        private static XmlSerializer GetSerializer(Type type, XmlQualifiedName element)
        {
            return Serializers.GetOrAdd(type.AssemblyQualifiedName + "|" + element, _ =>
            {
                var overrides = new XmlAttributeOverrides();
                AddTypeOverrides(type, element.Namespace, overrides, new HashSet<Type>());
                return new XmlSerializer(type, overrides, Type.EmptyTypes,
                    new XmlRootAttribute(element.Name) { Namespace = element.Namespace }, element.Namespace);
            });
        }

        /// <summary>
        /// Moves every DTO type reachable from <paramref name="type"/> into <paramref name="ns"/>;
        /// member attributes (element names, array items, ignores) stay as declared.
        /// </summary>
        private static void AddTypeOverrides(Type type, string ns, XmlAttributeOverrides overrides, HashSet<Type> seen)
        {
            if (type.IsArray)
            {
                AddTypeOverrides(type.GetElementType(), ns, overrides, seen);
                return;
            }
            if (!type.IsClass || type == typeof(string) || type == typeof(object) || !seen.Add(type))
                return;
            var declared = (XmlTypeAttribute)Attribute.GetCustomAttribute(type, typeof(XmlTypeAttribute));
            overrides.Add(type, new XmlAttributes
            {
                XmlType = new XmlTypeAttribute(declared?.TypeName)
                {
                    Namespace = ns,
                    AnonymousType = declared?.AnonymousType ?? false
                }
            });
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                AddTypeOverrides(property.PropertyType, ns, overrides, seen);
        }

        private static Type GetMemberType(MemberInfo member) =>
            member is FieldInfo field ? field.FieldType : ((PropertyInfo)member).PropertyType;

        private static object GetValue(MemberInfo member, object target) =>
            member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target, null);

        private static void SetValue(MemberInfo member, object target, object value)
        {
            if (member is FieldInfo field)
                field.SetValue(target, value);
            else
                ((PropertyInfo)member).SetValue(target, value, null);
        }

        private sealed class BodyWriterImpl : BodyWriter
        {
            private readonly object _body;
            private readonly XmlQualifiedName _element;

            public BodyWriterImpl(object body, XmlQualifiedName element) : base(true)
            {
                _body = body;
                _element = element;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                if (_body == null)
                {
                    writer.WriteStartElement(_element.Name, _element.Namespace);
                    writer.WriteEndElement();
                    return;
                }
                Serialize(writer, _body, _element);
            }
        }
    }
}

namespace tellatro.e_Sklepy.Magento.MagentoObject
{
    // Imported by ProductRequest.cs; holds no types.
}
