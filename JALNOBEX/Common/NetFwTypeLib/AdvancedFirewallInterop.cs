using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NetFwTypeLib
{

    /// <summary>
    /// Local COM type declarations for the Windows Firewall API; the Guid and DispId values must
    /// match the system type library exactly or calls will fail.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("9C4C6277-5027-441E-AFAE-CA1F542DA009")]
    public interface INetFwRules : IEnumerable
    {
        // Keeps the vtable slots of Count, Add and Remove, which come before Item.
        void _VtblGap1_3();

        /// <summary>
        /// Looks up a firewall rule by its name through the COM Item method.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        INetFwRule Item([In] [MarshalAs(UnmanagedType.BStr)] string Name);
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("98325047-C671-4174-8D81-DEFCD3F03186")]
    public interface INetFwPolicy2
    {        
        // Keeps the vtable slots of the eleven accessors that come before Rules.
        void _VtblGap1_11();

        [DispId(7)]
        INetFwRules Rules { [DispId(7), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Only LocalPorts is declared; it is read and written as a BSTR, so port lists travel as a
    /// single string.
    /// </summary>
    [ComImport, TypeIdentifier, Guid("AF230D27-BABA-4E42-ACED-F524F22CFCE2")]
    public interface INetFwRule
    {
        // Keeps the vtable slots of the Name, Description, ApplicationName, ServiceName and
        // Protocol accessors, which come before LocalPorts.
        void _VtblGap1_10();

        [DispId(6)]
        string LocalPorts { [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(6), MethodImpl(MethodImplOptions.InternalCall)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
