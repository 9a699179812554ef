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
        internal static Binding CreateBinding(SecurityKind security, TimeSpan timeout, bool isHttps, bool removeSecurityHeader, bool isBigReceivedMessageSize, bool isWsAddressing = false)
        {
            Binding binding;
            var httpTransport = isHttps ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();
            httpTransport.MaxReceivedMessageSize = isBigReceivedMessageSize ? Int32.MaxValue : 500000;
            if (security == SecurityKind.MessageUsernameToken || security == SecurityKind.HttpDigestAndMessageUsernameToken)
            {
                httpTransport.AuthenticationScheme = AuthenticationSchemes.Digest;
                binding = CreateUserNameBinding(httpTransport, isWsAddressing, removeSecurityHeader);
            }
            else
            {
                switch (security)
                {
                    case SecurityKind.Anonymous:
                        httpTransport.AuthenticationScheme = AuthenticationSchemes.Anonymous;
                        break;
                    case SecurityKind.HttpBasic:
                        httpTransport.AuthenticationScheme = AuthenticationSchemes.Basic;
                        break;
                    case SecurityKind.HttpDigest:
                        httpTransport.AuthenticationScheme = AuthenticationSchemes.Digest;
                        break;
                }

                var textEncoding = new TextMessageEncodingBindingElement(
                    isWsAddressing ? MessageVersion.Soap12WSAddressing10 : MessageVersion.Soap12, Encoding.UTF8);
                binding = new CustomBinding(textEncoding, httpTransport);
            }
            binding.OpenTimeout = timeout;
            binding.ReceiveTimeout = timeout;
            binding.SendTimeout = timeout;
            return binding;
        }

        private static Binding CreateUserNameBinding(HttpTransportBindingElement httpTransport, bool isWsAddressing, bool removeSecurityHeader)
        {
            var security = new TransportSecurityBindingElement();
            security.EndpointSupportingTokenParameters.SignedEncrypted.Add(new JALNOBEX.WCF.Common.UsernameToken.UsernameTokenParameters());
            security.AllowInsecureTransport = true;
            security.IncludeTimestamp = false;
            MessageEncodingBindingElement messageBindingElement;
            if (removeSecurityHeader)
                messageBindingElement = new RemoveSecurityHeaderBindingElement();
            else
                messageBindingElement = new TextMessageEncodingBindingElement();


            messageBindingElement.MessageVersion = isWsAddressing ?
                MessageVersion.Soap12WSAddressing10 : MessageVersion.Soap12;

            return new CustomBinding(security, messageBindingElement, httpTransport);
        }

        internal static void SetCredentials<TClient, TService>(TClient client, ConnectionData connectionData)
            where TClient : ClientBase<TService>, TService
            where TService : class
        {
            var endpointBindingElement = client.Endpoint.Binding as CustomBinding;
            if (endpointBindingElement != null)
            {
                var tranportElement =
                endpointBindingElement.Elements.Find<TransportSecurityBindingElement>();
                if (tranportElement != null)
                {
                    IEndpointBehavior endpointBehavior = 
                        new JALNOBEX.WCF.Common.UsernameToken.UsernameClientCredentials(new UsernameInfo(connectionData));
                    client.Endpoint.Behaviors.Remove(typeof(ClientCredentials));
                    client.Endpoint.Behaviors.Add(endpointBehavior);
                }
            }
        }

        public static Binding CreateEventServerBinding(bool isSecured)
        {
            var httpTransport = isSecured ? new HttpsTransportBindingElement() : new HttpTransportBindingElement();
            var textEncoding = new TextMessageEncodingBindingElement();
            var addressing = AddressingVersion.WSAddressing10;
            textEncoding.MessageVersion = MessageVersion.CreateVersion(EnvelopeVersion.Soap12, addressing);
            var binding = new CustomBinding(textEncoding, httpTransport);
            return binding;
        }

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
        public static TClient CreateSoap12Channel<TClient, TService>(EndpointAddress endpointAddr, ConnectionData connectionData, bool isBigReceivedMessageSize,
                    SecurityKind security, bool removeSecurityHeader)
            where TClient : System.ServiceModel.ClientBase<TService>, TService
            where TService : class
        {
            return CreateChannel<TClient, TService>(CreateBinding(security, connectionData.TimeOut, connectionData.EndPoint.Secured,
                removeSecurityHeader, isBigReceivedMessageSize), security, endpointAddr, connectionData, null);
        }

        public static TClient CreateWsAddresingChannel<TClient, TService>(EndpointAddress endpointAddr, ConnectionData connectionData, 
            SecurityKind security, bool removeSecurityHeader, TimeSpan timeout, ReferenceParametersType parameters, bool isBigReceivedMessageSize)
            where TClient : System.ServiceModel.ClientBase<TService>, TService
            where TService : class
        {
            return CreateChannel<TClient, TService>(CreateBinding(security, timeout, connectionData.EndPoint.Secured,
                removeSecurityHeader, isBigReceivedMessageSize, true), security, endpointAddr, connectionData, parameters);
        }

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
               
                try
                {
                    if(security != SecurityKind.Anonymous && client.ClientCredentials != null)
                    { 
                        client.ClientCredentials.HttpDigest.AllowedImpersonationLevel = TokenImpersonationLevel.Delegation;
                        client.ClientCredentials.HttpDigest.ClientCredential =
                            new NetworkCredential(connectionData.Username, connectionData.Password);
                    }
                }
                catch (Exception)
                {
                }
                SetCredentials<TClient, TService>(client, connectionData);
                RemoveDebugBehavior<TClient, TService>(client);
                MustUnderstandBehavior behavior = new MustUnderstandBehavior(false);
                client.Endpoint.EndpointBehaviors.Add(behavior);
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
            if (client != null)
            {
                client.Close();
            }
        }
    }
}
