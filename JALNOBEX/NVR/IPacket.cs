namespace JALNOBEX.NVR
{
    /// <summary>
    /// A received buffer whose media starts at MediaOffset and ends at BufferSize.
    /// </summary>
    public interface IPacket
    {
        byte[] Buffer { get; }

        /// <summary>
        /// Capacity of Buffer.
        /// </summary>
        int MaxSize { get; }

        /// <summary>
        /// Bytes of Buffer in use.
        /// </summary>
        int BufferSize { get; set; }

        int MediaOffset { get; set; }

        /// <summary>
        /// Set once a frame holds the packet, so the frame lists it only once.
        /// </summary>
        bool InFrame { get; set; }

        void Release();
    }
}
