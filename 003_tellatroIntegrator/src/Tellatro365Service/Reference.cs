/*
 * Client side of the remote method invoker. The parameters name a database, operator credentials,
 * a host service and a method with named arguments. The client sends them over the channel and
 * gets back either the method's result or an exception message.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace tellatro.Integrator.Tellatro365Service
{
    /// <summary>Usługa zdalnej instancji wywołująca metody usług hosta (np. IIntegrator.Get/Update).</summary>
    [ServiceContract(Namespace = MethodInvokerServiceClient.Namespace)]
    public interface IMethodInvokerService
    {
        /// <summary>
        /// The contract has this single operation; every call goes through it.
        /// </summary>
        [OperationContract]
        InvokeServiceMethodResult InvokeServiceMethod(ServiceMethodInvokerParams invokerParams);
    }

    /// <summary>Parametry wywołania: baza, operator, hasło, usługa, metoda i jej argumenty.</summary>
    [DataContract(Namespace = MethodInvokerServiceClient.Namespace)]
    public class ServiceMethodInvokerParams
    {
        /// <summary>
        /// The Order values and the namespace shape the message, so they must match the service's
        /// contract.
        /// </summary>
        [DataMember(Order = 0)]
        public string DatabaseHandle { get; set; }

        [DataMember(Order = 1)]
        public string Operator { get; set; }

        [DataMember(Order = 2)]
        public string Password { get; set; }

        [DataMember(Order = 3)]
        public string ServiceName { get; set; }

        [DataMember(Order = 4)]
        public string MethodName { get; set; }

        /// <summary>
        /// Values are sent as object, so each value's type must be one the serializer can handle.
        /// </summary>
        [DataMember(Order = 5)]
        public Dictionary<string, object> MethodArgs { get; set; }
    }

    /// <summary>Wynik wywołania: wynik metody albo komunikat wyjątku.</summary>
    [DataContract(Namespace = MethodInvokerServiceClient.Namespace)]
    public class InvokeServiceMethodResult
    {
        /// <summary>
        /// When true, read ExceptionMessage instead of ResultInstance.
        /// </summary>
        [DataMember(Order = 0)]
        public bool IsException { get; set; }

        [DataMember(Order = 1)]
        public string ExceptionMessage { get; set; }

        [DataMember(Order = 2)]
        public object ResultInstance { get; set; }
    }

    public class MethodInvokerServiceClient : ClientBase<IMethodInvokerService>, IMethodInvokerService
    {
        public const string Namespace = "http://tellatro.pl/MethodInvokerService";

        /// <summary>
        /// Binding and address come from the caller, for example CreateService.
        /// </summary>
        public MethodInvokerServiceClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public InvokeServiceMethodResult InvokeServiceMethod(ServiceMethodInvokerParams invokerParams)
        {
            // Communication failures throw from this call and do not set IsException.
            return Channel.InvokeServiceMethod(invokerParams);
        }
    }
}
