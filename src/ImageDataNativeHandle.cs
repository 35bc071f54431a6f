/*
 * Owns a native image-data shared pointer behind a safe handle; a handle built without a pointer
 * stays invalid, so its release does nothing. Release deletes the pointer through the engine and
 * clears the reported memory pressure, while op_MemberSelection gives the raw image data that
 * MiplImageData reads its size and byte count from.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;


namespace CyraTo;

public class ImageDataNativeHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    protected unsafe std.ImageDataSharedPtr* pPtr;

    protected ulong _gcPressure;

    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    protected override unsafe bool ReleaseHandle()
    {
        if (!IsInvalid)
        {
            if (pPtr != null)
            {
                Module1.DeleteImageData(pPtr, 1u);
            }

            // Zeroing the handle after deletion makes IsInvalid true, so a second pass skips the
            // delete.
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
    public unsafe ImageDataNativeHandle()
        : base(true)
    {
        pPtr = null;
        _gcPressure = 0uL;
    }

    public unsafe ImageDataNativeHandle(std.ImageDataSharedPtr* ptr)
        : this()
    {
        pPtr = ptr;
        handle = (IntPtr)ptr;
    }

    public void SetGCPressure(ulong gcPressure)
    {
        RemoveGCPressure();
        _gcPressure = gcPressure;
        if (gcPressure > 0L)
        {
            GC.AddMemoryPressure((long)gcPressure);
        }
    }

    [SpecialName]
    [SecurityCritical]
    public unsafe Layout.ImageData* op_MemberSelection()
    {
        Layout.ImageData* result = Module1.GetPointer(pPtr);
        // KeepAlive holds the handle until the pointer lookup finishes, so finalization cannot
        // free it mid-call.
        GC.KeepAlive(this);
        return result;
    }
}
