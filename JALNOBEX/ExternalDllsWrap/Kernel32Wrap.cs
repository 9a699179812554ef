/*
 * Imports SetDllDirectory, which changes the folder Windows searches when loading DLLs.
 */
using System.Runtime.InteropServices;

namespace JALNOBEX.ExternalDllsWrap
{
	public static class Kernel32Wrap
	{
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool SetDllDirectory(string lpPathName);
	}
}
