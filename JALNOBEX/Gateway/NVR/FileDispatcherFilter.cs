/*
 * Passes each frame unchanged to ProcessNext while holding open a uniquely named temporary file;
 * disposing or finalizing closes the writer, and the operating system removes the file on close.
 */
using System;
using System.IO;
using JALNOBEX.NVR;
using JALNOBEX.Common.Types;
using JALNOBEX.Log;
using JALNOBEX.Gateways.Providers;
using JALNOBEX.Configurations;

namespace JALNOBEX.Gateway.NVR
{
  public class FileDispatcherFilter : Common.Collections.Chain<Frame>, IDisposable
  {
    private BinaryWriter binFile;
    private bool _disposed;

    ~FileDispatcherFilter()
    {
      Dispose(false);
    }

    private ILogger _log = new NullLog();
    public ILogger log
    {
      private get { return _log; }
      set
      {
        _log = value;
      }
    }

    public FileDispatcherFilter()
    {
      log = Common.TenantLocator.ResolveLog("NVR.Gateway");

      // The GUID makes a name clash unlikely, so the delete below seldom runs; it matters because
      // CreateNew throws if the file already exists.
      var fileName = Path.Combine(Path.GetTempPath(), string.Format("FileDispatcherFilterVideo{0}.bin", Guid.NewGuid()));
      if (File.Exists(fileName))
      {
        File.Delete(fileName);
      }
      // FileShare.None blocks other handles, and DeleteOnClose removes the file once the stream
      // closes.
      binFile = new BinaryWriter(new FileStream(fileName, FileMode.CreateNew, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose));
    }

    public override void Process(Frame frame)
    {
      ProcessNext(frame);
    }

    // Public implementation of Dispose pattern callable by consumers.
    public override void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    // Protected implementation of Dispose pattern.
    protected virtual void Dispose(bool disposing)
    {
      // The flag keeps repeated Dispose calls from closing the writer twice; the disposing
      // argument is not consulted.
      if (!_disposed)
      {
        if (binFile != null)
        {
          binFile.Close();
        }
        _disposed = true;
      }
    }
  }
}
