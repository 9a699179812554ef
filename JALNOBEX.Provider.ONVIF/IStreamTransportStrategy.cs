/*
 * A disposable transport that receives a socket; Start's address defaults to null and its port to
 * 0.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace JALNOBEX.Provider.ONVIF
{
    public interface IStreamTransportStrategy : IDisposable
    {
        void SetSocket(Socket socket);
        void Start(IPAddress address = null, Int32 port = 0);
    }
}
