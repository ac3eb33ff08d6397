/*
 * Declares a COM collection whose GetEnumerator uses DispId -4, the standard enumeration id; the
 * custom marshaler turns the native IEnumVARIANT into a .NET IEnumerator, so foreach works.
 */
namespace pfcls
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;

    [ComImport, Guid("48A4E651-4921-336F-A217-73159AC2A2BC"), TypeIdentifier, DefaultMember("Item")]
    public interface IpfcParameters : IEnumerable
    {
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
