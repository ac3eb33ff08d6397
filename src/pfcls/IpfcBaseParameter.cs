namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("5642EF1D-E828-3724-9606-00B9F00E6C89"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IpfcBaseParameter
    {
        /// <summary>
        /// Setting Value replaces the whole value object, so edit a fetched value and assign it
        /// back to apply.
        /// </summary>
        IpfcParamValue Value { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        /// <summary>
        /// True when a relation computes the value, so the value can be read but not set.
        /// </summary>
        bool IsRelationDriven { get; }
    }
}
