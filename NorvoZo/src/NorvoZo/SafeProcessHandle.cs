/*
 * Wraps a Windows process handle in a SafeHandle whose release calls CloseHandle, so an owned
 * handle is closed once, whether by Dispose or by finalization; the values 0 and -1 count as
 * invalid and are never closed.
 */
using System;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;

namespace NorvoZo
{
    /// <summary>
    /// Disposing or finalizing this wrapper closes the process handle it holds.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    public sealed class SafeProcessHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// On failure OpenProcess returns NULL, which arrives as a handle whose IsInvalid is true,
        /// so check it before use.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern SafeProcessHandle OpenProcess(int access, bool inherit, int processId);
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
        internal SafeProcessHandle()
            : base(true)
        {
        }
        internal SafeProcessHandle(IntPtr handle)
            : base(true)
        {
            base.SetHandle(handle);
        }
        [SecurityPermission(SecurityAction.LinkDemand, UnmanagedCode = true)]
        public SafeProcessHandle(IntPtr existingHandle, bool ownsHandle)
            : base(ownsHandle)
        {
            base.SetHandle(existingHandle);
        }
        internal void InitialSetHandle(IntPtr h)
        {
            base.handle = h;
        }

        override protected bool ReleaseHandle()
        {
            return CloseHandle(base.handle);
        }

        /// <summary>
        /// Zero is invalid for this base class, so this shared instance never closes anything.
        /// </summary>
        internal static SafeProcessHandle InvalidHandle = new SafeProcessHandle(IntPtr.Zero);
    }
}
