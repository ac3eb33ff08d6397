/*
 * Declares a COM interface for a unit whose Name is read and written as a BSTR string.
 */
namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("D5E65ABE-D87A-3FF4-9D19-FE2BF2B46FC1"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IpfcUnit
    {
        string Name { [return: MarshalAs(UnmanagedType.BStr)] get; [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
}
