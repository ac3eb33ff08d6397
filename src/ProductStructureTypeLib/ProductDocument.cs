/*
 * Declares a COM interop interface for a document type whose only added member is a read-only
 * Product property, returned as a COM interface pointer.
 */
using System;

namespace ProductStructureTypeLib
{
    [System.Runtime.InteropServices.Guid("C9090BFC-5B42-11D1-A124-080009DCA4AE")]
    [System.Runtime.InteropServices.ComImport]
    [System.Runtime.InteropServices.TypeIdentifier]
    public interface ProductDocument : INFITF.Document, INFITF.AnyObject, INFITF.CATBaseDispatch, INFITF.CATBaseUnknown
    {
        ProductStructureTypeLib.Product Product
        {
            // The DispId lets late-bound IDispatch callers reach this getter by number.
            [System.Runtime.InteropServices.DispId(1611005952)]
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
            get;
        }
    }
}
