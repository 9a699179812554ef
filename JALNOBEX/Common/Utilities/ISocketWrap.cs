using System;
using System.Threading.Tasks;
using JALNOBEX.Common.Types;

namespace JALNOBEX.Common.Utilities
{
    /// <summary>
    /// Callback for an asynchronous receive: userToken is the value passed to ReceiveFromAsync,
    /// receivedSize is the byte count, and error carries a message when the receive failed.
    /// </summary>
    public delegate void OnCompleat(object userToken, int receivedSize, string error);

    /// <summary>
    /// Contract for an asynchronous socket connection; Dispose releases the underlying connection.
    /// </summary>
    public interface ISocketWrap : IDisposable
    {
        bool Connected { get; }
        User user { get; }
        Uri sourceUri { get; }
        /// <summary>
        /// Size of the internal buffer that ReceiveToBufferAsync fills.
        /// </summary>
        int ReceiveBufferSize { get; set; }        

        /// <summary>
        /// On connection prepare the receive event args.
        /// </summary>
        /// <param name="onReceiveCompleat">
        /// This method will be fired whenever on an asynchronous receive by the preparer.
        /// </param>
        /// <returns>
        /// The private args to pass to the ReceiveFromAsync method.
        /// </returns>
        object InitializeReceiveFromAsync(OnCompleat onReceiveCompleat);

        /// <summary>
        /// Starts an asynchronous request to receive data from the remote endpoint.
        /// Important: You need to setup the buffer before hand in the "InitializeReceiveFromAsync"
        /// </summary>
        /// <param name="userToken">
        /// Any user data to pass with the response.  There is no guarantee that this data 
        /// will be returned unless the server responds with a message passing the data 
        /// back to us.
        /// </param>
        /// <param name="privateToken">The returned privateToken from "InitializeReceiveFromAsync"</param>
        /// <param name="_buffer">The data to attach to the socketasync event args buffer if wanted</param>
        /// <param name="_offset">The offset to attach to the socketasync event args buffer if wanted</param>
        /// <param name="_size">The sizeo to attach to the socketasync event args buffer if wanted</param>
        /// <returns>
        /// Returns 'false' If the I/O operation completed synchronously. If that is the case,
        /// we manually call OnReceiveFromAsync
        ///
        /// Returns 'true' if the I/O operation is pending. The SocketAsyncEventArgs.Completed 
        /// event on the e parameter will be raised upon completion of the operation.
        /// </returns>
        bool ReceiveFromAsync(object privateToken, object userToken, byte[] _buffer, int _offset, int _size);

        /// <summary>
        /// Set the recieve and send timeouts.
        /// All 0's for infinite.
        /// All -1's for "no change".
        /// </summary>
        void SetTimeouts(int receiveTimeout, int sendTimeout);

        /// <summary>
        /// Sets the buffer data to the socket event args buffer.  It must be reset every 
        /// time a new asynchronous operation is sent.
        /// </summary>
        void SetBuffer(byte[] buffer, int offset, int size);

        /// <summary>
        /// Recieve data into the internal _buffer.
        /// </summary>
        /// <returns>The number of bytes that was successfully recieved</returns>
        Task<int> ReceiveToBufferAsync();

        /// <summary>
        /// Recieve data into the paramter _buffer.
        /// </summary>
        /// <returns>The number of bytes that was successfully recieved</returns>
        Task<int> ReceiveAsync(byte[] buffer, int offset, int size);

        /// <summary>
        /// Sends data to the server.  (UTF8 encoded)
        /// </summary>
        /// <param name="page">The string encoded with UTF8 to send to the server</param>
        Task<bool> SendAsync(string page);

        /// <summary>
        /// Sends data to the server.
        /// </summary>
        /// <param name="buffer">The data to send to the server</param>
        /// <param name="offset">The offset to start sending the data to the server</param>
        /// <param name="size">The size of data to send to the server</param>
        Task<bool> SendAsync(byte[] buffer, int offset, int size);

        /// <summary>
        /// This connects to to a the endpoint.
        /// </summary>
        /// <param name="timeOut">
        /// The amount of milliseconds to timeout for 
        /// when it will stop waiting and the connect has failed
        /// </param>
        /// <returns>true if we successfully connected to the CUCM, false otherwise.</returns>
        Task<bool> ConnectAsync(int timeOut);
    }
}
