/*
 * Runs ONVIF WCF calls through a retry loop that changes the authentication mode when a device
 * rejects a request. DispatchAsync invokes the caller's operation on an IWCFChannel. On failure it
 * closes or aborts the channel and asks ChackAndChangeSecurityKind, or its own fallbacks, whether
 * another setting is worth trying. It then calls the derived class's Reset and recurses with the
 * same channel, which rebuilds its client lazily from its factory. The WcfSecurity object held by
 * the channel carries the chosen kind and header flag from one retry to the next.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Security;
using System.Threading.Tasks;
using JALNOBEX.Common.Errors;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Onvif.WCF;
using JALNOBEX.WCF.Common;

namespace JALNOBEX.Provider.ONVIF
{
    /// <summary>
    /// Derived clients implement Reset and set connectionData; DispatchAsync reads
    /// connectionData.EndPoint whenever it logs or throws, so it has to be set before any dispatch
    /// can fail.
    /// </summary>
    public abstract class BaseWCFClient
    {
        /// <summary>
        /// Defaults to a NullLog so the Info and Warn calls in the retry paths work before a real
        /// logger is assigned.
        /// </summary>
        protected ILogger log { get; set; } = new NullLog();
        protected ConnectionData connectionData;


        /// <summary>
        /// Decides from the HTTP response inside a WebException whether to switch
        /// channel.Security.Kind, and returns true only when it changed it. With no security
        /// settings or no HTTP response it returns false. Example: a 401 in Message moves to
        /// Transport; a later 400 carrying a NotAuthorized, ServerUnauthorized or
        /// DeviceUnauthorized SOAP fault moves Transport to MessageWithRequestTimestamp; after that
        /// any 401 or 400 returns false and the caller throws.
        /// </summary>
        private bool ChackAndChangeSecurityKind<TClient>(IWCFChannel<TClient> channel, WebException webException, string exMsg)
        {
            if (channel.Security == null) return false;
            if (webException.Response is HttpWebResponse httpWebResponse)
            {
                if (httpWebResponse.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // Transport was already tried (MessageWithRequestTimestamp is only reached from it),
                    // so a second 401 is final and the caller throws instead of looping.
                    if (channel.Security.Kind == SecurityKind.Transport ||
                        channel.Security.Kind == SecurityKind.MessageWithRequestTimestamp) return false;
                    channel.Security.Kind = SecurityKind.Transport;

                    log.Info($"WCFChannel - {exMsg}), Device {connectionData.EndPoint} Change Transport Security Kind to {channel.Security.Kind}" +
                        $"  ex:{webException.Message}");

                    return true;
                }

                // A 400 switches the kind only when the body parses to a SOAP fault with one of
                // the three authorization codes, and never from Message or
                // MessageWithRequestTimestamp.
                if (httpWebResponse.StatusCode == HttpStatusCode.BadRequest)
                {
                    if (channel.Security.Kind == SecurityKind.Message ||
                        channel.Security.Kind == SecurityKind.MessageWithRequestTimestamp) return false;

                    var soapFault = SoapFault.Parse(webException);
                    if (soapFault != null && (soapFault.ErrorCode == (int)ErrorCodes.NotAuthorized ||
                                              soapFault.ErrorCode == (int)ErrorCodes.ServerUnauthorized ||
                                              soapFault.ErrorCode == (int)ErrorCodes.DeviceUnauthorized))
                    {
                        if (channel.Security.Kind == SecurityKind.Transport)
                        {
                            // Server requre Message Username Token (error 13100)
                            channel.Security.Kind = SecurityKind.MessageWithRequestTimestamp;
                        }
                        else
                        {
                            // Onvif specification 20.06 - Annex A.1.3 Reasons for Authorization Failure
                            //   -12020:QA_AUTHORIZATION_REQUIRED
                            //   -12030:QA_USERNAME_TOKEN_AUTHORIZATION_REQUIRED
                            channel.Security.Kind = SecurityKind.Message;
                        }
                        log.Info($"WCFChannel - {exMsg}), Device {connectionData.EndPoint} Change Message Security Kind to {channel.Security.Kind}" +
                            $"  ex:{webException.Message}");

                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Releases the current client before a retry or a throw: a faulted or closing channel is
        /// aborted, and any other state not yet Closed is closed. Both calls clear the wrapper's
        /// client, so the next Channel access builds a new one.
        /// </summary>
        private void HandleCloseChannel<TClient>(IWCFChannel<TClient> channel, Exception ex, string exMsg)
        {
            if (channel.State == CommunicationState.Faulted || channel.State == CommunicationState.Closing)
            {
                channel.Abort();
                return;
            }

            if (channel.State != CommunicationState.Closed)
            {
                channel.Close();
            }
        }
        /// <summary>
        /// Awaits func on the channel's current client and either retries or throws an exception
        /// from ExceptionFactory carrying exMsg and the endpoint host. A retry is a recursive call
        /// made only after the security kind or the header flag has changed, so a failure repeated
        /// under unchanged settings ends in a throw.
        /// </summary>
        protected async Task DispatchAsync<TClient>(IWCFChannel<TClient> channel, Func<TClient, Task> func, string exMsg)
        {
            // Copy it's required for send data
            // Error On Search with tds Scopes 
            var _channel = channel;

            try
            {
                // waiting execute function with received channel
                await func.Invoke(_channel.Channel);
            }
            catch (WebException webException)
            {
                HandleCloseChannel(_channel, webException, exMsg);
                if (ChackAndChangeSecurityKind(channel, webException, exMsg))
                {
                    // Reset runs before retries that follow a kind switch or the header removal;
                    // the FaultException retry below skips it.
                    Reset();
                    await DispatchAsync(_channel, func, exMsg);
                }
                else
                {
                    throw JALNOBEX.WCF.Common.ExceptionFactory.Create(webException, exMsg, connectionData.EndPoint.Host);
                }
            }
            catch (MessageSecurityException messageSecurityException)
            {
                HandleCloseChannel(_channel, messageSecurityException, exMsg);

                // A security failure gets a new kind only if it wraps a WebException that
                // ChackAndChangeSecurityKind accepts; otherwise the header-removal fallback is
                // considered.
                if (messageSecurityException?.InnerException is WebException webException &&
                    ChackAndChangeSecurityKind(channel, webException, exMsg))
                {
                    Reset();
                    await DispatchAsync(_channel, func, exMsg);
                }
                else
                {
                    if (channel.Security != null && !channel.Security.RemoveSecurityHeader)
                    {
                        // Bosch Includes Security headers with empty username and password fields.
                        // Try send request with Security == null
                        log.Warn($"DispatchAsync - {exMsg}), Device {connectionData.EndPoint} return security header, header will be removed" +
                             $" ex:{messageSecurityException.Message}");

                        // The flag is set here and never cleared, so this fallback is tried at
                        // most once per WcfSecurity; the next unresolved security failure is
                        // thrown.
                        channel.Security.RemoveSecurityHeader = true;
                        Reset();
                        await DispatchAsync(_channel, func, exMsg);
                    }
                    else
                    {
                        throw JALNOBEX.WCF.Common.ExceptionFactory.Create(messageSecurityException, exMsg, connectionData.EndPoint.Host);
                    }
                }
            }
            catch (FaultException fEx)
            {
                // Catch SenderNotAuthorized 

                if ((fEx.Code.SubCode != null && fEx.Code.SubCode.Name.Contains("NotAuthorized")) ||
                    fEx.Message.Contains("Sender not Authorized"))
                {

                    // A NotAuthorized fault switches to Message only from another kind; in
                    // Message, or with no security settings, it falls through to the throw.
                    if (channel.Security != null && channel.Security.Kind != SecurityKind.Message)
                    {
                        HandleCloseChannel(_channel, fEx, exMsg);

                        channel.Security.Kind = SecurityKind.Message;
                        log.Info($"DispatchAsync - {exMsg}), Device {connectionData.EndPoint} Change Message Security Kind to {channel.Security.Kind}" +
                            $"  ex:{fEx.Message}");

                        await DispatchAsync(_channel, func, exMsg);

                        return;
                    }
                }

                throw JALNOBEX.WCF.Common.ExceptionFactory.Create(fEx, exMsg, connectionData.EndPoint.Host);
            }
            catch (Exception ex)
            {
                // Catch Authorization error 
              
                if(ex.InnerException is WebException)
                {
                    var ep = (ex.InnerException as WebException).Response as HttpWebResponse;
                    var webException = (WebException)ex.InnerException;

                    // A protocol-level 400 wrapped in another exception is thrown at once, without
                    // closing the channel or trying another kind.
                    if(webException.Status== WebExceptionStatus.ProtocolError && ep.StatusCode== HttpStatusCode.BadRequest)
                    {
                        throw JALNOBEX.WCF.Common.ExceptionFactory.Create(ex, exMsg, connectionData.EndPoint.Host);
                    }

                   
                    // Other wrapped web errors, such as a 401, get the same kind switch as a
                    // direct WebException.
                    HandleCloseChannel(_channel, ex, exMsg);
                    if (ChackAndChangeSecurityKind(channel, webException, exMsg))
                    {
                        Reset();
                        await DispatchAsync(_channel, func, exMsg);
                        return;
                    }

                }
                else
                {
                    HandleCloseChannel(_channel, ex, exMsg);    
                }

                throw JALNOBEX.WCF.Common.ExceptionFactory.Create(ex, exMsg, connectionData.EndPoint.Host);
            }
        }

        /// <summary>
        /// Called by DispatchAsync before retrying after a kind switch or after the security header
        /// is removed.
        /// </summary>
        protected abstract void Reset();


        /// <summary>
        /// A lazily created WCF client paired with its security settings, so DispatchAsync can run,
        /// release and retry it.
        /// </summary>
        public interface IWCFChannel<TClient>
        {
            TClient Channel { get; }
            CommunicationState State { get; }
            WcfSecurity Security { get; }
            void Open();
            void Close();
            void Abort();
        }
        public class WCFChannel<TClient, TService> : IWCFChannel<TClient>
            where TClient : ClientBase<TService>, TService
            where TService : class
        {
            private readonly Func<TClient> createFunc;
            private TClient client;
            public WcfSecurity Security { get; private set; }
            /// <summary>
            /// A missing client reports Closed, so HandleCloseChannel does nothing for a channel
            /// never used or already released.
            /// </summary>
            public CommunicationState State => ((ICommunicationObject)client)?.State ?? CommunicationState.Closed;
            public bool ChannelIsValid => client != null;
            public TClient Channel => GetChannel();
            private TClient GetChannel()
            {
                // A closed or closing client is dropped and createFunc builds a new one; this is
                // how a retry after Close or Abort gets a usable client.
                if (State == CommunicationState.Closed || State == CommunicationState.Closing)
                {
                    client = null;
                }
                return client ?? (client = createFunc.Invoke());
            }



            public WCFChannel(Func<TClient> createFunc)
            {
                this.createFunc = createFunc;
            }
            public WCFChannel(Func<TClient> createFunc, WcfSecurity security)
            {
                this.createFunc = createFunc;
                Security = security;
            }


            public void Open()
            {
                // Only opens an existing client and creates none, so calling Open before the first
                // Channel access does nothing.
                client?.Open();
            }
            public void Abort()
            {
                // The field is cleared before Abort so later Channel access creates a new client
                // even if Abort throws.
                var tempClient = client;
                client = null;

                tempClient?.Abort();
            }
            public void Close()
            {
                // Cleared first for the same reason; a client that is already Closed is only
                // dropped.
                var tempClient = client;
                client = null;
                if (tempClient != null && tempClient.State != CommunicationState.Closed)
                {
                    tempClient.Close();
                }
            }
        }
    }
    /// <summary>
    /// Shared by reference with DispatchAsync, which changes Kind and RemoveSecurityHeader between
    /// retries.
    /// </summary>
    public class WcfSecurity
    {
        /// <summary>
        /// Default UsernamePassword - SecurityKind.Message;
        /// </summary>
        public SecurityKind Kind { get; set; } = SecurityKind.Message;
        /// <summary>
        /// Starts false; DispatchAsync sets it after a MessageSecurityException that no kind switch
        /// resolves.
        /// </summary>
        public bool RemoveSecurityHeader { get; set; }
    }
}
