/*
 * Exposes ExportDll.dll's frame-to-JPEG conversion, first setting the same bitness-specific DLL
 * search folder as the export wrapper. Path keeps that folder for callers.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using JALNOBEX.Common;
using JALNOBEX.Log;

namespace JALNOBEX.ExternalDllsWrap.ExportMedia
{
	public static class SnapshotDllWrap
	{
		/// <summary>
		/// JPEG is 1 and each later member adds one (H264 2, MPEG4 3, H265 4); these are the ints
		/// ConvertFrame2Jpeg receives.
		/// </summary>
		public enum Encoding
		{
			JPEG_VIDEO_ENCODING = 1,
			H264_VIDEO_ENCODING,
			MPEG4_VIDEO_ENCODING,
			H265_VIDEO_ENCODING
		}

		public static string Path { get; }

		static SnapshotDllWrap()
		{
			try
			{
				Path = Environment.Is64BitProcess ? ".\\ExportMedia\\x64\\" : ".\\ExportMedia\\x86\\";
                Kernel32Wrap.SetDllDirectory(Path);
			}
			catch (Exception e)
			{
				TenantLocator.ResolveLog("ExportMedia.SnapshotDllWrap").Write(LogLevel.Error,
					string.Format("SnapshotDllWrap - Error load ExportDll.dll path:{0} ex:{1}", Path, e));
			}
		}

		/// <summary>
		/// Receives a size and writes a buffer address back through the ref parameter.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
		public delegate void AllocateEventCallback(uint size, ref IntPtr buffer);

		[DllImport("ExportDll.dll",
           EntryPoint = "Dll_ConvertFrame2Jpeg",
           CallingConvention = CallingConvention.Cdecl)]
		public static extern
			uint ConvertFrame2Jpeg(int encoding, IntPtr frameBuffer, int size, int width, int height,
				IntPtr allocateEventCallbalck);
	}
}
