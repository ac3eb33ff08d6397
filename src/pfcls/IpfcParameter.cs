/*
 * Declares a COM interface giving a parameter's unit object and a description passed as a VARIANT,
 * so any boxed value may be read or set.
 */
namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("9B8B3A33-88D6-3DF3-9D4F-1DB684AA108B"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IpfcParameter
    {
        IpfcUnit Units { [return: MarshalAs(UnmanagedType.Interface)] get; }
        object Description { [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] set; }
    }
}
