/*
 * Owns a native file-data shared pointer, storing its address both in pPtr and in the safe-handle
 * value, so a null pointer leaves the handle invalid. Releasing deletes the pointer through the
 * engine and withdraws any memory pressure that SetGCPressure reported.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace CyraTo;

public class FileDataNativeHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    protected unsafe std.FileDataSharedPtr* pPtr;

    protected ulong _gcPressure;

    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    protected override unsafe bool ReleaseHandle()
    {
        if (!IsInvalid)
        {
            if (pPtr != null)
            {
                Module1.DeleteFileData(pPtr, 1u);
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
    public unsafe FileDataNativeHandle()
        : base(true)
    {
        pPtr = null;
        _gcPressure = 0uL;
    }

    public unsafe FileDataNativeHandle(std.FileDataSharedPtr* ptr)
        : this()
    {
        pPtr = ptr;
        handle = (IntPtr)ptr;
    }

    public void SetGCPressure(ulong gcPressure)
    {
        // Pressure is replaced, not added: SetGCPressure(4096) then SetGCPressure(1024) removes
        // 4096 and adds 1024, so the collector sees 1024 in all.
        RemoveGCPressure();
        _gcPressure = gcPressure;
        if (gcPressure > 0L)
        {
            GC.AddMemoryPressure((long)gcPressure);
        }
    }
}
