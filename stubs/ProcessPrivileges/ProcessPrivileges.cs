// Stand-in for the ProcessPrivileges library (PrivilegeEnabler), which no package registry serves.
// It carries only what FileStreamEx (JALNOBEX.Recording.Common) calls: new PrivilegeEnabler(process)
// and EnablePrivilege(Privilege.ManageVolume), done with Windows' own advapi32 calls; where advapi32
// is missing (Linux, Mono) the call throws DllNotFoundException, as the Win32 file calls of
// FileStreamEx do.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace ProcessPrivileges
{
    /// <summary>
    /// The privileges this stand-in can enable, by their Windows names.
    /// </summary>
    public enum Privilege
    {
        /// <summary>
        /// SeManageVolumePrivilege, which SetFileValidData needs.
        /// </summary>
        ManageVolume
    }

    /// <summary>
    /// Enables privileges in the access token of a process.
    /// </summary>
    public sealed class PrivilegeEnabler
    {
        private const int TOKEN_ADJUST_PRIVILEGES = 0x0020;
        private const int TOKEN_QUERY = 0x0008;
        private const int SE_PRIVILEGE_ENABLED = 0x00000002;

        private readonly Process process;

        public PrivilegeEnabler(Process process)
        {
            this.process = process;
        }

        public void EnablePrivilege(Privilege privilege)
        {
            IntPtr token;
            if (!OpenProcessToken(this.process.Handle, TOKEN_ADJUST_PRIVILEGES | TOKEN_QUERY, out token))
                throw new Win32Exception(Marshal.GetLastWin32Error());

            try
            {
                var privileges = new TOKEN_PRIVILEGES { PrivilegeCount = 1, Attributes = SE_PRIVILEGE_ENABLED };
                if (!LookupPrivilegeValue(null, "Se" + privilege + "Privilege", out privileges.Luid))
                    throw new Win32Exception(Marshal.GetLastWin32Error());

                if (!AdjustTokenPrivileges(token, false, ref privileges, 0, IntPtr.Zero, IntPtr.Zero))
                    throw new Win32Exception(Marshal.GetLastWin32Error());
            }
            finally
            {
                CloseHandle(token);
            }
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LUID
        {
            public uint LowPart;
            public int HighPart;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct TOKEN_PRIVILEGES
        {
            public int PrivilegeCount;
            public LUID Luid;
            public int Attributes;
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, int desiredAccess, out IntPtr tokenHandle);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LookupPrivilegeValue(string systemName, string name, out LUID luid);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool AdjustTokenPrivileges(IntPtr tokenHandle, bool disableAllPrivileges, ref TOKEN_PRIVILEGES newState, int bufferLength, IntPtr previousState, IntPtr returnLength);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
