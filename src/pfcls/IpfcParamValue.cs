/*
 * Declares a dual COM interface, the default without InterfaceType, with an integer discr and a
 * read-write DoubleValue, each reached by DispId.
 */
namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("3387CB58-3F7B-3CB5-AC4B-68D18A0D0549"), TypeIdentifier]
    public interface IpfcParamValue
    {
        int discr { [DispId(0x60020000)] get; }
        double DoubleValue { [DispId(0x60020007)] get; [param: In] [DispId(0x60020007)] set; }
    }
}
