/*
 * Declares a COM connection interface with a session getter, end and disconnect calls, and a
 * running check.
 */
namespace pfcls
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("D6FF3ADF-A7E3-3DD9-8426-F2C745518457"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IpfcAsyncConnection
    {
        IpfcSession Session { [return: MarshalAs(UnmanagedType.Interface)] get; }
        void End();
        /// <summary>
        /// The timeout is marshaled as a VARIANT, so the caller passes it as a boxed object.
        /// </summary>
        void Disconnect([In, MarshalAs(UnmanagedType.Struct)] object _TimeoutSec);
        bool IsRunning();
    }
}
