/*
 * Builds and configures WCF client channels for ONVIF devices. CreateBinding picks transport
 * authentication, message version and maximum received size from the security kind and flags.
 * CreateChannel creates the client type through its (Binding, EndpointAddress) constructor, then
 * adds event, task, credential and mustUnderstand behaviors as needed. The two public channel
 * builders differ in timeout source, WS-Addressing and reference parameters, and DestroyChannel
 * closes a client. A separate event server binding serves SOAP 1.2 with WS-Addressing.
 */
using System;
using JALNOBEX.Common;
using JALNOBEX.Common.Types;
using System.ServiceModel.Description;
using System.ServiceModel;
using System.Net;
using JALNOBEX.Common.Trace;
using System.ServiceModel.Channels;
using System.Text;
using System.Security.Principal;
using System.Diagnostics;
using JALNOBEX.Onvif.Contract.Events;

namespace JALNOBEX.Onvif.WCF
{
    public class OnvifHelper
    {
        /// <summary>
        /// Message kinds get Digest transport authentication plus a username-token encoding; None
        /// is anonymous and Transport uses Digest only. Received messages are capped at 500000
        /// bytes unless isBigReceivedMessageSize raises the cap to Int32.MaxValue. The same timeout
        /// is applied to open, receive and send; the close timeout keeps the binding default.
        /// </summary>
        internal static Binding CreateBinding(SecurityKind security, TimeSpan timeout, bool isHttps, bool removeSecurityHeader, bool isBigReceivedMessageSize, bool isWsAddressing = false)
        {
            Binding binding;
            var httpTransport = isHttps ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();
            httpTransport.MaxReceivedMessageSize = isBigReceivedMessageSize ? Int32.MaxValue : 500000;
            if (security == SecurityKind.Message || security == SecurityKind.MessageWithRequestTimestamp)
            {
                httpTransport.AuthenticationScheme = AuthenticationSchemes.Digest;
                binding = CreateUserNameBinding(httpTransport, isWsAddressing, removeSecurityHeader);
            }
            else
            {
                switch (security)
                {
                    case SecurityKind.None:
                        httpTransport.AuthenticationScheme = AuthenticationSchemes.Anonymous;
                        break;
                    case SecurityKind.Transport:
                        httpTransport.AuthenticationScheme = AuthenticationSchemes.Digest;
                        break;
                }

                // Both message versions are SOAP 1.2; isWsAddressing only adds WS-Addressing 1.0
                // headers. The encoder is passed through
                // FaultNamespaceEncodingBindingElement.ForRuntime before it is combined with the
                // transport.
                var textEncoding = new TextMessageEncodingBindingElement(
                    isWsAddressing ? MessageVersion.Soap12WSAddressing10 : MessageVersion.Soap12, Encoding.UTF8);
                binding = new CustomBinding(JALNOBEX.WCF.Common.FaultNamespaceEncodingBindingElement.ForRuntime(textEncoding), httpTransport);
            }
            binding.OpenTimeout = timeout;
            binding.ReceiveTimeout = timeout;
            binding.SendTimeout = timeout;
            return binding;
        }

        /// <summary>
        /// With removeSecurityHeader, incoming replies go through the encoder that strips Security
        /// header text before parsing; otherwise a plain text encoder is used. In both cases the
        /// message version is set afterwards, matching the non-message path.
        /// </summary>
        private static Binding CreateUserNameBinding(HttpTransportBindingElement httpTransport, bool isWsAddressing, bool removeSecurityHeader)
        {
            MessageEncodingBindingElement messageBindingElement;
            if (removeSecurityHeader)
                messageBindingElement = new RemoveSecurityHeaderBindingElement();
            else
                messageBindingElement = new TextMessageEncodingBindingElement();


            messageBindingElement.MessageVersion = isWsAddressing ?
                MessageVersion.Soap12WSAddressing10 : MessageVersion.Soap12;

            return new CustomBinding(JALNOBEX.WCF.Common.FaultNamespaceEncodingBindingElement.ForRuntime(messageBindingElement), httpTransport);
        }

        /// <summary>
        /// Only Message kinds add the username-token behavior, and its timestamp flag is true only
        /// for MessageWithRequestTimestamp. Other kinds rely on the HTTP credentials set in
        /// CreateChannel.
        /// </summary>
        internal static void SetCredentials<TClient, TService>(TClient client, ConnectionData connectionData, SecurityKind security)
            where TClient : ClientBase<TService>, TService
            where TService : class
        {
            // Mono's WCF has no AllowInsecureTransport, so the UsernameToken is written by a message inspector.
            if (security == SecurityKind.Message || security == SecurityKind.MessageWithRequestTimestamp)
            {
                IEndpointBehavior endpointBehavior =
                    new JALNOBEX.WCF.Common.UsernameToken.UsernameClientCredentials(new UsernameInfo(connectionData), security == SecurityKind.MessageWithRequestTimestamp);
                client.Endpoint.Behaviors.Add(endpointBehavior);
            }
        }

        /// <summary>
        /// No authentication scheme is set, so the transport keeps its default; isSecured only
        /// switches between HTTPS and HTTP.
        /// </summary>
        public static Binding CreateEventServerBinding(bool isSecured)
        {
            var httpTransport = isSecured ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();
            var textEncoding = new TextMessageEncodingBindingElement();
            var addressing = AddressingVersion.WSAddressing10;
            textEncoding.MessageVersion = MessageVersion.CreateVersion(EnvelopeVersion.Soap12, addressing);
            return new CustomBinding(textEncoding, httpTransport);
        }

        /// <summary>
        /// Acts only when a debugger is attached. Returning right after the removal means at most
        /// one match is removed and the loop stops enumerating the collection it just changed.
        /// </summary>
        internal static void RemoveDebugBehavior<TClient, TService>(TClient client)
            where TClient : ClientBase<TService>, TService
            where TService : class
        {
            if (Debugger.IsAttached)
            {
                foreach (var be in client.Endpoint.Behaviors)
                {
                    if (be.GetType().Module.Name == "Microsoft.VisualStudio.Diagnostics.ServiceModelSink.dll")
                    {
                        client.Endpoint.Behaviors.Remove(be);
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Plain SOAP 1.2 without WS-Addressing or reference parameters; the timeout comes from
        /// connectionData.TimeOut and the HTTPS choice from its endpoint.
        /// </summary>
        public static TClient CreateSoap12Channel<TClient, TService>(EndpointAddress endpointAddr, ConnectionData connectionData, bool isBigReceivedMessageSize,
                    SecurityKind security, bool removeSecurityHeader)
            where TClient : System.ServiceModel.ClientBase<TService>, TService
            where TService : class
        {
            return CreateChannel<TClient, TService>(CreateBinding(security, connectionData.TimeOut, connectionData.EndPoint.Secured,
                removeSecurityHeader, isBigReceivedMessageSize), security, endpointAddr, connectionData, null);
        }

        /// <summary>
        /// WS-Addressing channel for event calls. The timeout is passed in separately, and non-null
        /// parameters are attached through an EventSubscriberMessageInspector.
        /// </summary>
        public static TClient CreateWsAddresingChannel<TClient, TService>(EndpointAddress endpointAddr, ConnectionData connectionData, 
            SecurityKind security, bool removeSecurityHeader, TimeSpan timeout, ReferenceParametersType parameters, bool isBigReceivedMessageSize)
            where TClient : System.ServiceModel.ClientBase<TService>, TService
            where TService : class
        {
            return CreateChannel<TClient, TService>(CreateBinding(security, timeout, connectionData.EndPoint.Secured,
                removeSecurityHeader, isBigReceivedMessageSize, true), security, endpointAddr, connectionData, parameters);
        }

        /// <summary>
        /// Any failure while building the client, including a TClient without a (Binding,
        /// EndpointAddress) constructor, is wrapped in a CommunicationException.
        /// </summary>
        private static TClient CreateChannel<TClient, TService>(Binding binding, 
            SecurityKind security, EndpointAddress endpointAddr, ConnectionData connectionData, ReferenceParametersType parameters)
            where TClient : System.ServiceModel.ClientBase<TService>, TService
            where TService : class
        {
            try
            {
                var client = Activator.CreateInstance(typeof(TClient), binding, endpointAddr) as TClient;

                if(parameters != null)
                {
                    client.Endpoint.EndpointBehaviors.Add(new EventSubscriberMessageInspector(parameters));
                }
                if (JALNOBEX.WCF.Common.TaskOperationsBehavior.IsNeeded)
                {
                    client.Endpoint.EndpointBehaviors.Add(new JALNOBEX.WCF.Common.TaskOperationsBehavior());
                    client.Endpoint.EndpointBehaviors.Add(new JALNOBEX.WCF.Common.GracefulCloseBehavior());
                }
               
                // Errors while setting credentials are swallowed, so the client is still returned.
                // For None, no HTTP credentials are set.
                try
                {
                    if(security != SecurityKind.None && client.ClientCredentials != null)
                    { 
                        // The Digest credential and the UserName pair both carry the same username
                        // and password from connectionData.
                        client.ClientCredentials.HttpDigest.AllowedImpersonationLevel = TokenImpersonationLevel.Delegation;
                        client.ClientCredentials.HttpDigest.ClientCredential =
                            new NetworkCredential(connectionData.Username, connectionData.Password);
                        // Mono's HTTP transport takes Basic/Digest credentials from UserName.
                        client.ClientCredentials.UserName.UserName = connectionData.Username;
                        client.ClientCredentials.UserName.Password = connectionData.Password;
                    }
                }
                catch (Exception)
                {
                }
                SetCredentials<TClient, TService>(client, connectionData, security);
                RemoveDebugBehavior<TClient, TService>(client);
                // Mono's MustUnderstandBehavior throws NotImplementedException when the channel opens.
                if (Type.GetType("Mono.Runtime") == null)
                {
                    // Passing false turns off the check that every mustUnderstand header in a
                    // reply was understood.
                    MustUnderstandBehavior behavior = new MustUnderstandBehavior(false);
                    client.Endpoint.EndpointBehaviors.Add(behavior);
                }
                return client;
            }
            catch (Exception ee)
            {
                throw new CommunicationException("Cannot create client Channel",ee);
            }
        }
        public static void DestroyChannel<TClient, TService>(TClient client)
           where TClient : ClientBase<TService>, TService
           where TService : class
        {
            // A null client is ignored.
            if (client != null)
            {
                client.Close();
            }
        }
    }
}
