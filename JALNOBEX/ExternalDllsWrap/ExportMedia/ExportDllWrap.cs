/*
 * Wraps the ExportDll.dll calls that start, abort and poll RTSP-to-file exports, and turns numeric
 * exit codes into text from an XML table. The static constructor sets the DLL search folder for
 * the process bitness before the first native call binds.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.Xml.XPath;
using JALNOBEX.Common;
using JALNOBEX.Log;

namespace JALNOBEX.ExternalDllsWrap.ExportMedia
{
	public static class ExportDllWrap
	{
		private static XDocument document;
		private static readonly object errorLock;

		/// <summary>
		/// Callbacks reach native code as IntPtr, so these delegates fix their Cdecl signatures. A
		/// delegate must stay referenced for as long as native code may still call it.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void FinishedEventCallback(uint id, uint errorCode);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void LogEventCallback(uint id, uint level, string str);

		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void NtpEventCallback(uint id, ulong time, double percent);

		[DllImport("ExportDll.dll",
            EntryPoint = "Dll_ExportRtspDataToFile",
            CallingConvention = CallingConvention.Cdecl)]
		public static extern uint ExportRtsp(byte[] json, uint timeoutSeconds, IntPtr ntpCallback, IntPtr logCallback,
			IntPtr finishedCallback);

		[DllImport("ExportDll.dll",
			EntryPoint = "Dll_AbortExportRtspDataToFile",
            CallingConvention = CallingConvention.Cdecl)]
		public static extern uint Abort(uint id);

		[DllImport("ExportDll.dll",
            EntryPoint = "Dll_IsExportRtspDataToFileWithIdExists",
            CallingConvention = CallingConvention.Cdecl)]
        public static extern bool IsRunning(uint id);

		static ExportDllWrap()
		{
			errorLock = new object();
            string path = string.Empty;
			try
			{
				path = Environment.Is64BitProcess ? ".\\ExportMedia\\x64\\" : ".\\ExportMedia\\x86\\";
				Kernel32Wrap.SetDllDirectory(path);
			}
			catch (Exception e)
			{
				TenantLocator.ResolveLog("ExportMedia.ExportDllWrap").Write(LogLevel.Error,
					string.Format("ExportDllWrap - Error load ExportDll.dll path:{0} ex:{1}", path, e));
			}
		}

		public static string GetExitInfo(uint code)
		{
			lock (errorLock)
			{
				try
				{
					if (document == null)
						document = XDocument.Load(".\\ExportMedia\\x64\\ExportDllExitCodes.xml");

					return document.XPathSelectElement(string.Format("/ExitCodes/entry[@code='{0}']", code))?.Value;
				}
				catch (Exception e)
				{
					return string.Format("Exit code info unavailable. {0}", e.Message);
				}
			}
		}
	}
}
