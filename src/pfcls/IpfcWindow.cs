/*
 * Declares a COM interface for a window that returns its model as an IpfcModel reference and can
 * be activated.
 */
namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("BF5BFD46-BDDD-3204-A247-37AC4EF62D77")]
    public interface IpfcWindow
    {
        IpfcModel Model { [return: MarshalAs(UnmanagedType.Interface)] get; }
        void Activate();
    }
}
