using System.IO;

namespace JALNOBEX.Common.Http
{
    /// <summary>
    /// A file uploaded over HTTP and saved to a temporary path: the name the client gave it and
    /// where it was saved.
    /// </summary>
    public class UploadedFile
    {
        public string OriginalFileName { get; set; }

        public string SavedFilePath { get; set; }
    }

    /// <summary>
    /// A file uploaded over HTTP and read as a stream: the name the client gave it and its
    /// content.
    /// </summary>
    public class UploadedStream
    {
        public string FileName { get; set; }

        public Stream Stream { get; set; }
    }
}
