using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Threading.Tasks;

namespace JALNOBEX.WCF.Common
{
    /// <summary>
    /// Client endpoint behavior for Mono, whose WCF proxy does not run Task-returning operations
    /// (it names them with their "Async" suffix and returns a null Task): gives each such
    /// operation a TaskOperationFormatter, which writes and reads the messages as .NET does and
    /// hands back a completed Task.
    /// </summary>
    public class TaskOperationsBehavior : IEndpointBehavior
    {
        /// <summary>
        /// True when running under Mono, where the behavior is needed.
        /// </summary>
        public static bool IsNeeded
        {
            get { return Type.GetType("Mono.Runtime") != null; }
        }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
            foreach (ClientOperation operation in clientRuntime.Operations)
            {
                var description = endpoint.Contract.Operations.Find(operation.Name);
                var method = description?.SyncMethod;
                if (method == null || description.IsOneWay || !typeof(Task).IsAssignableFrom(method.ReturnType))
                {
                    continue;
                }
                operation.Formatter = new TaskOperationFormatter(endpoint.Contract, description, method);
                operation.SerializeRequest = true;
                operation.DeserializeReply = true;
            }
        }

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
        }

        public void Validate(ServiceEndpoint endpoint)
        {
        }
    }
}
