/*
 * Removes hour directories once writing has moved past them. Each call runs on the thread pool and
 * compares the new file's directory with the directory remembered from the previous call. When
 * they differ and the old one is empty, it deletes that directory and then its parent date
 * directory if that is now empty too.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using JALNOBEX.Common.Win32;
using JALNOBEX.Log;

namespace JALNOBEX.Recording.Common.Repository
{
	internal class PathGC
	{
		private readonly object locker = new object();
		private string lastDir;
		private ILogger _log = new NullLog();
		public ILogger log { private get { return _log;}  set { _log = value; } }
		
		public Task CheckAndDeletePath(string fileName)
		{
			return TaskExtension.LogIfFault(Task.Run(() =>
			{
				string last;
				lock (locker)
				{
					last = lastDir;
				}
				string dirName = Path.GetDirectoryName(fileName);
				if (last != null && dirName != last && Win32Wrap.isPathEmpty(last))
				{
					try
					{
						log.Write(LogLevel.DEBUG, "Delete hour path {0}", last);
						Directory.Delete(last);
						string dateDir = Path.GetDirectoryName(last);
						if (Win32Wrap.isPathEmpty(dateDir))
						{
							log.Write(LogLevel.DEBUG, "Delete date path {0}", dateDir);
							Directory.Delete(dateDir);
						}
					}
					catch (Exception ex)
					{
						// A failed delete is only logged, and lastDir still advances to the new
						// directory.
						log.Write(LogLevel.ERROR, "fail to delete hour {0} {1}", last, ex.Message);
					}
				}
				lock (locker)
				{
					lastDir = dirName;
				}
			}), LogLevel.WARNING, "PathGC - CheckAndDeletePath");
		}
	}
}
