/*
 * Builds two lookup tables from the contract's operations when the dispatcher is applied: one
 * keyed by the qualified name of each request's body element, one by its action. It then installs
 * a selector that consults them for every incoming message. The selector buffers the message so it
 * can peek at the body while the chosen operation still gets an unread one. It tries the body
 * table first, falls back to the action table, and yields an empty string when neither matches.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;

namespace JALNOBEX.WCF.Common.Dispatch
{
    /// <summary>
    /// Contract behavior that lets a service pick the operation by the first element of the SOAP
    /// body (the request's wrapper element) instead of by the SOAP action, since many ONVIF
    /// clients send no or a generic action. The action is the fallback.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class DispatchBySoapBodyAttribute : Attribute, IContractBehavior
    {
        public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
            // Keyed on the qualified name, so the same local name in two namespaces maps to two
            // different operations.
            var byBody = new Dictionary<XmlQualifiedName, string>();
            var byAction = new Dictionary<string, string>();
            foreach (OperationDescription operation in contractDescription.Operations)
            {
                // Operations whose first message is not an input have no request to route and are
                // skipped.
                if (operation.Messages.Count == 0 || operation.Messages[0].Direction != MessageDirection.Input)
                {
                    continue;
                }
                var request = operation.Messages[0];
                var body = request.Body;
                XmlQualifiedName name = null;
                // A wrapped request is known by its wrapper element. An unwrapped one is known by
                // its first part, which is then the body's first element.
                if (!string.IsNullOrEmpty(body.WrapperName))
                {
                    name = new XmlQualifiedName(body.WrapperName, body.WrapperNamespace);
                }
                else if (body.Parts.Count > 0)
                {
                    name = new XmlQualifiedName(body.Parts[0].Name, body.Parts[0].Namespace);
                }
                // On a duplicate name or action, the first operation in contract order keeps the
                // entry, so a later one can be reached only through the other table, if at all.
                if (name != null && !byBody.ContainsKey(name))
                {
                    byBody.Add(name, operation.Name);
                }
                if (request.Action != null && !byAction.ContainsKey(request.Action))
                {
                    byAction.Add(request.Action, operation.Name);
                }
            }
            dispatchRuntime.OperationSelector = new SoapBodyOperationSelector(byBody, byAction);
        }

        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        {
        }

        /// <summary>
        /// Selects the operation by the qualified name of the first body element, then by action.
        /// </summary>
        private class SoapBodyOperationSelector : IDispatchOperationSelector
        {
            private readonly Dictionary<XmlQualifiedName, string> byBody;
            private readonly Dictionary<string, string> byAction;

            public SoapBodyOperationSelector(Dictionary<XmlQualifiedName, string> byBody, Dictionary<string, string> byAction)
            {
                this.byBody = byBody;
                this.byAction = byAction;
            }

            public string SelectOperation(ref Message message)
            {
                // A message body can be read only once. The caller's message is replaced by one
                // buffered copy so the operation still gets an unread body, and a second copy is
                // read here.
                var buffer = message.CreateBufferedCopy(int.MaxValue);
                message = buffer.CreateMessage();
                string operation;
                using (var copy = buffer.CreateMessage())
                {
                    // An empty body, or a first element missing from the table, falls through to
                    // the action lookup.
                    if (!copy.IsEmpty)
                    {
                        using (var reader = copy.GetReaderAtBodyContents())
                        {
                            if (this.byBody.TryGetValue(new XmlQualifiedName(reader.LocalName, reader.NamespaceURI), out operation))
                            {
                                return operation;
                            }
                        }
                    }
                }
                var action = message.Headers.Action;
                // Example: a body starting with {ns}GetDeviceInformation resolves through byBody.
                // An unknown body with a known action resolves through byAction. With neither, the
                // result is an empty string.
                return action != null && this.byAction.TryGetValue(action, out operation) ? operation : string.Empty;
            }
        }
    }
}
