/*
 * Declares a COM interface with a single read-only Name, returned from native code as a BSTR
 * string.
 */
namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("95C86626-D9D4-39F7-86D5-44A094A5103B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IpfcNamedModelItem
    {
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
