/*
 * Owns a native effect held through a shared pointer and frees it when the safe handle is
 * released. The pointer's address also goes into the handle value, so a handle built without a
 * pointer stays invalid and its release does nothing. Callers reach the engine's effect through
 * op_MemberSelection, and any memory pressure reported with SetGCPressure is withdrawn on release.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Common.ImageProcessing.Primitives;
using Common.ImageProcessing.Base.Parameters;

namespace CyraTo;

/// <summary>
/// The managed proxy class.
/// </summary>
public class EffectNativeHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    protected unsafe std.EffectSharedPtr* pPtr;

    protected ulong _gcPressure;

    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    protected override unsafe bool ReleaseHandle()
    {
        if (!IsInvalid)
        {
            if (pPtr != null)
            {
                Module1.DeleteEffect(pPtr, 1u);
            }

            handle = IntPtr.Zero;
            RemoveGCPressure();
        }

        GC.KeepAlive(this);
        // Returning true tells the runtime the release succeeded, even when there was nothing to
        // delete.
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
    public unsafe EffectNativeHandle()
        : base(true)
    {
        pPtr = null;
        _gcPressure = 0uL;
    }

    public unsafe EffectNativeHandle(std.EffectSharedPtr* ptr)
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

    [SecurityCritical]
    [SpecialName]
    public unsafe Layout.Effect* op_MemberSelection()
    {
        // Resolves the shared pointer to the raw effect; KeepAlive stops the finalizer from
        // deleting the pointer before this call returns.
        var result = Module1.LoadEffect((std.EffectPtrBase*)pPtr);
        GC.KeepAlive(this);
        return result;
    }
}
