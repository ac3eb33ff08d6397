/*
 * Declares a COM interface for a model that reports its file name and origin as BSTR strings and
 * can be saved or displayed.
 */
namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("F266A38C-E52D-3BC0-A2EE-BE40392507EE"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IpfcModel
    {
        string FileName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        void Save();
        void Display();
        string Origin { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
