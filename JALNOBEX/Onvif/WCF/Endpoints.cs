/*
 * Supplies two server-side endpoint behaviors, and each adds itself as a dispatch message
 * inspector when applied to an endpoint. The trace inspector only starts a new trace flow for each
 * incoming request. The validation inspector buffers each request and resolves its action. It lets
 * the request through if the validator does not enforce checks or the action is whitelisted;
 * otherwise it checks the WS-Security username token with the injected validator and throws an
 * ONVIF NotAuthorized sender fault on failure. Accepted requests go on as a buffered copy with the
 * Security header removed. Outgoing sender faults are marked with HTTP 400 on the way back.
 */
using System;
using System.Collections.Generic;

using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using JALNOBEX.Log;
using JALNOBEX.Common;
using System.Linq;
using JALNOBEX.Common.Security;
using System.ServiceModel;
using System.ServiceModel.Description;

namespace JALNOBEX.Onvif.WCF
{
    /// <summary>
    /// Endpoint behavior and dispatch inspector in one object: applying it to an endpoint adds this
    /// same instance to the inspector chain, so it needs no other setup.
    /// </summary>
    public class RequestTraceInspector : IDispatchMessageInspector, IEndpointBehavior
    {
        public object AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
        {
            // Runs once per received request before the operation, so each call gets its own flow
            // context; returning null means BeforeSendReply gets no correlation state.
            Common.Trace.FlowContext.StartFlow();
            return null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {}

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {}

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {}

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        public void Validate(ServiceEndpoint endpoint)
        {}
    }

    /// <summary>
    /// Both the endpoint behavior and the inspector. The validator passed in decides whether checks
    /// are enforced and whether a username token is accepted.
    /// </summary>
    public class UserValidationInspector : IDispatchMessageInspector, IEndpointBehavior
    {
        private readonly IUserPasswordValidator validator;
        /// <summary>
        /// Built per instance. Keys are actions that skip token validation; the value says whether
        /// that action is still logged (true) or kept out of the log (false).
        /// </summary>
        private readonly Dictionary<string, bool> whiteList = CreateWhiteList();
        private ILogger logger = TenantLocator.ResolveLog("WCF.RequestValidation");

        #region Constants 

        const string SecurityName = "Security";
        const string UsernameTokenPrefix = "wsse";
        const string UsernameTokenNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        const string UsernameTokenName = "UsernameToken";
        const string IdAttributeName = "Id";
        const string WsUtilityPrefix = "wsu";
        const string WsUtilityNamespace = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd";
        const string UsernameElementName = "Username";
        const string PasswordElementName = "Password";
        const string NonceElementName = "Nonce";
        const string CreatedElementName = "Created";
        const string TypeAttributeName = "Type";
        const string PasswordDigestType = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-username-token-profile-1.0#PasswordDigest";

        #endregion

        public UserValidationInspector(IUserPasswordValidator validator)
        {
            this.validator = validator;
        }

        #region IEndpointBehavior Members

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {}

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {}

        public void Validate(ServiceEndpoint endpoint)
        {}

        #endregion

        #region IEndpointBehavior Members

        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        private string GetAction(Message message)
        {
            var action = message.Headers.Action;
            if (action == null)
            {
                using (var reader = message.GetReaderAtBodyContents())
                {
                    action = reader.NamespaceURI + '/' + reader.LocalName;
                }
            }

            return action;
        }

        /// <summary>
        /// Actions outside the whitelist are always logged; whitelisted ones follow their flag, so
        /// a Probe (false) is not logged while GetScopes (true) is.
        /// </summary>
        private bool IsActionPrintable(string action)
        {
            return !whiteList.ContainsKey(action) || whiteList[action];
        }

        /// <summary>
        /// Presence alone decides here; the flag value only affects logging.
        /// </summary>
        private bool IsActionApproved(string action)
        {
            return whiteList.ContainsKey(action);
        }

        /// <summary>
        /// Never returns correlation state. It returns normally to let the request through and
        /// throws a FaultException to reject it, in which case the fault becomes the reply.
        /// </summary>
        public object AfterReceiveRequest(ref Message request, System.ServiceModel.IClientChannel channel, System.ServiceModel.InstanceContext instanceContext)
        {
            var authorized = false;
            try
            {
                var endpoint = request.Properties[RemoteEndpointMessageProperty.Name] as RemoteEndpointMessageProperty;
                var source = "Unknown";
                if (endpoint != null)
                {
                    source = endpoint.Address;
                }


                // Reading a message consumes it, so the request is buffered once and fresh copies
                // are made for action lookup and token validation; the request itself is replaced
                // at the end.
                var cloneBuffer = request.CreateBufferedCopy(int.MaxValue);

                var copyMessage = cloneBuffer.CreateMessage();

                // GetAction gets its own copy, so copyMessage stays unread for the token check and
                // for forwarding.
                var action = request.Headers.Action ?? GetAction(cloneBuffer.CreateMessage());

                // Despite the name, true means the request is allowed: it is set when enforcement
                // is off, when the action is whitelisted, or when the token validates.
                var exception = false;

                var result = IsActionPrintable(action);

                if (!validator.Enforce)
                {
                    exception = true;
                }
                else
                {
                    if (request != null && request.Headers != null && IsActionApproved(action))
                    {
                        exception = true;
                    } //if


                    else
                    {
                        // A parse error inside token validation throws and lands in the general
                        // catch below, which rejects the request when enforcing.
                        exception = ValidateUserToken(copyMessage);

                    } //else
                }

                if (!exception)
                {
                    this.logger.Debug(string.Format("Unauthorized request to {0} was received from {1}", action, source));

                    throw CreateNotAuthorizedFault();

                } //if

                else
                {
                    authorized = true;
                    if (result)
                    {
                        this.logger.Write(LogLevel.Information, "Request received from {0}: {1}", source, action);
                    }

                    // Credentials are removed from the current operation context's headers and
                    // from the copy that replaces the request, so neither keeps the username token
                    // after the check.
                    var hs = OperationContext.Current.IncomingMessageHeaders;
                    //remove credential information
                    if (hs.FindHeader(SecurityName, UsernameTokenNamespace) > -1)
                    {
                        hs.RemoveAll(SecurityName, UsernameTokenNamespace);
                    }
                    if (copyMessage.Headers.FindHeader(SecurityName, UsernameTokenNamespace) > -1)
                    {
                        copyMessage.Headers.RemoveAll(SecurityName, UsernameTokenNamespace);
                    }
                    // The caller's ref parameter now holds the unread copy, because buffering
                    // consumed the original.
                    request = copyMessage;
                }

                return null;
            }
            catch (FaultException)
            {
                // The NotAuthorized fault thrown above is rethrown unchanged, so the general catch
                // neither wraps nor swallows it.
                throw;
            }
            catch (Exception)
            {
                // An error after the request was authorized, or with enforcement off, is swallowed
                // and the request goes on; otherwise it becomes a NotAuthorized fault.
                if (!authorized && validator.Enforce)
                {
                    throw CreateNotAuthorizedFault();
                }
            }

            return null;

        }
        #endregion

        /// <summary>
        /// Builds a SOAP Sender fault with NotAuthorized as its subcode in the ONVIF error
        /// namespace. As a Sender fault, it is the kind BeforeSendReply turns into HTTP 400.
        /// </summary>
        private static FaultException CreateNotAuthorizedFault()
        {
            const string codeNamespace = "http://www.onvif.org/ver10/error";
            return new FaultException(
                new FaultReason(
                    new FaultReasonText("Sender not Authorized", "en")),
                    FaultCode.CreateSenderFaultCode("NotAuthorized", codeNamespace));
        }

        /// <summary>
        /// Returns false when there is no Security header or no UsernameToken inside it. The child
        /// elements are read strictly in the order Username, Password, Nonce, Created, with Created
        /// in the utility namespace. A missing or reordered element throws instead of returning
        /// false.
        /// </summary>
        private bool ValidateUserToken(Message message)
        {
            var result = false;
            var headers = message.Headers;
            var securityHeaderIndex = headers.FindHeader("Security", UsernameTokenNamespace);

            if (securityHeaderIndex >= 0)
            {
                var headerReader = headers.GetReaderAtHeader(securityHeaderIndex);

                if (headerReader.ReadToDescendant("UsernameToken", UsernameTokenNamespace))
                {
                    // Steps into UsernameToken so the following reads start at its first child.
                    headerReader.ReadStartElement();

                    var username = headerReader.ReadElementString("Username", UsernameTokenNamespace);
                    var password = headerReader.ReadElementString("Password", UsernameTokenNamespace);
                    var nonce = headerReader.ReadElementString("Nonce", UsernameTokenNamespace);
                    var created = headerReader.ReadElementString("Created",
                        "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd");
                    headerReader.ReadEndElement();

                    result = validator.ValidateUser(username, password, nonce, created);
                } //if

                headerReader.Close();
            } //if 

            return result;
        }

        /// <summary>
        /// Checks the SOAP 1.2 fault code: it finds Code and then Value, reads the Value text as a
        /// qualified name, and answers true only for Sender in the SOAP 1.2 envelope namespace. A
        /// fault without Code or Value, or with a Receiver code, gives false.
        /// </summary>
        private bool IsSenderFault(Message message)
        {
            using (var reader = message.GetReaderAtBodyContents())
            {
                if(reader.ReadToDescendant("Code", "http://www.w3.org/2003/05/soap-envelope")
                    && reader.ReadToDescendant("Value", "http://www.w3.org/2003/05/soap-envelope"))
                {
                    reader.ReadFullStartElement("Value", "http://www.w3.org/2003/05/soap-envelope");
                    string name, ns;
                    reader.ReadContentAsQualifiedName(out name, out ns);
                    if (ns == "http://www.w3.org/2003/05/soap-envelope" && name == "Sender")
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public void BeforeSendReply(ref Message reply, object correlationState)
        {
            // Any failure while inspecting leaves the reply without the status override instead of
            // breaking the reply.
            try
            {
                if (reply.IsFault)
                {
                    // Only fault replies are touched. They are buffered because IsSenderFault
                    // consumes the message it reads, so one copy is inspected and another is sent.
                    var buffer = reply.CreateBufferedCopy(int.MaxValue);
                    reply = buffer.CreateMessage();
                    if (IsSenderFault(buffer.CreateMessage()))
                    {
                        var prop = new HttpResponseMessageProperty();
                        prop.StatusCode = System.Net.HttpStatusCode.BadRequest;
                        prop.StatusDescription = "The request is unauthorized";
                        // Attaching the HTTP response property makes the transport answer sender
                        // faults, such as NotAuthorized, with status 400 instead of the default
                        // fault status.
                        reply.Properties[HttpResponseMessageProperty.Name] = prop;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// WS-Discovery actions map to false; the ONVIF scope, time, endpoint, capability, service,
        /// WSDL and hostname queries map to true. When enforcing, every one of them is answered
        /// without a token.
        /// </summary>
        private static Dictionary<string, bool> CreateWhiteList()
        {
            return new Dictionary<string, bool>
            {
                {"http://schemas.xmlsoap.org/ws/2005/04/discovery/Hello", false},
                {"http://schemas.xmlsoap.org/ws/2005/04/discovery/Probe", false},
                {"http://schemas.xmlsoap.org/ws/2005/04/discovery/Resolve", false},
                {"http://schemas.xmlsoap.org/ws/2005/04/discovery/Bye", false},
                {"http://www.onvif.org/ver10/device/wsdl/GetScopes", true},
                {"http://www.onvif.org/ver10/device/wsdl/GetSystemDateAndTime", true},
                {"http://www.onvif.org/ver10/device/wsdl/GetEndpointReference", true},
                {"http://www.onvif.org/ver20/analytics/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/device/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/deviceIO/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/events/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver20/imaging/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/media/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver20/ptz/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/receiver/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/recording/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/replay/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/search/wsdl/GetServiceCapabilities", true},
                {"http://www.onvif.org/ver10/device/wsdl/GetWsdlUrl", true},
                {"http://www.onvif.org/ver10/device/wsdl/GetServices", true},
                {"http://www.onvif.org/ver10/device/wsdl/GetCapabilities", true},
                {"http://www.onvif.org/ver10/device/wsdl/GetHostname", true}
            };
        }
    }

}
