/*
 * Declares a COM interface of read-write mass properties: two plain doubles and five values held
 * as COM object references.
 */
namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// TypeIdentifier with this Guid lets the interface match an embedded copy of the same interop
    /// type in another assembly.
    /// </summary>
    [ComImport, Guid("EF163A61-BA29-3D22-8393-A73B1B9A78BA"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IpfcMassProperty
    {
        double Volume { get; [param: In] set; }
        double Mass { get; [param: In] set; }
        /// <summary>
        /// These getters and setters marshal interface pointers, so setting one hands over a COM
        /// object reference.
        /// </summary>
        CpfcPoint3D GravityCenter { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        CpfcInertia CoordSysInertiaTensor { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        CpfcInertia CenterGravityInertiaTensor { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        CpfcVector3D PrincipalMoments { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        CpfcPrincipalAxes PrincipalAxes { [return: MarshalAs(UnmanagedType.Interface)] get; [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }
}
