/*
 * Owns a native color-profile shared pointer behind a safe handle, the kind MiplColorProfile
 * holds. A handle built without a pointer stays invalid, so releasing it does nothing; otherwise
 * release deletes the pointer through the engine, zeroes the handle and withdraws memory pressure.
 * Unlike the other handles it offers no accessor to the raw profile.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace CyraTo;

/// <summary>
/// The managed proxy class.
/// </summary>
public class ProfileNativeHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    protected unsafe std.ColorProfileSharedPtr* pPtr;

    protected ulong _gcPressure;

    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    protected override unsafe bool ReleaseHandle()
    {
        if (!IsInvalid)
        {
            if (pPtr != null)
            {
                Module1.DeleteProfile(pPtr, 1u);
            }

            handle = IntPtr.Zero;
            RemoveGCPressure();
        }

        GC.KeepAlive(this);
        return true;
    }

    [SecurityCritical]
    protected void RemoveGCPressure()
    {
        if (_gcPressure > 0L)
        {
            GC.RemoveMemoryPressure((long)_gcPressure);
        }

        _gcPressure = 0uL;
    }

    [SecurityCritical]
    [SecurityTreatAsSafe]
    public unsafe ProfileNativeHandle()
        : base(true)
    {
        pPtr = null;
        _gcPressure = 0uL;
    }

    public unsafe ProfileNativeHandle(std.ColorProfileSharedPtr* ptr)
        : this()
    {
        pPtr = ptr;
        handle = (IntPtr)ptr;
    }

    public void SetGCPressure(ulong gcPressure)
    {
        RemoveGCPressure();
        // Stored before adding, so RemoveGCPressure later withdraws exactly the amount added here.
        _gcPressure = gcPressure;
        if (gcPressure > 0L)
        {
            GC.AddMemoryPressure((long)gcPressure);
        }
    }
}
