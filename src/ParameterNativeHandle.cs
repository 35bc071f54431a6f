/*
 * Owns a native parameter shared pointer behind a safe handle; building it without a pointer
 * leaves the handle invalid, and its release then does nothing. Releasing deletes the pointer
 * through the engine and drops the memory pressure reported through SetGCPressure, while
 * op_MemberSelection gives MiplParameter the raw parameter it reads.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using Microsoft.Win32.SafeHandles;
using Common.ImageProcessing.Base.Parameters;

namespace CyraTo;

/// <summary>
/// The managed proxy class.
/// </summary>
public class ParameterNativeHandle : SafeHandleZeroOrMinusOneIsInvalid
{
    protected unsafe std.ParameterSharedPtr* pPtr;

    protected ulong _gcPressure;

    [SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    protected override unsafe bool ReleaseHandle()
    {
        if (!IsInvalid)
        {
            if (pPtr != null)
            {
                Module1.DeleteParameter(pPtr, 1u);
            }

            handle = IntPtr.Zero;
            RemoveGCPressure();
        }

        // Keeps the handle reachable until the release work above has finished.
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
    public unsafe ParameterNativeHandle()
        : base(true)
    {
        pPtr = null;
        _gcPressure = 0uL;
    }

    public unsafe ParameterNativeHandle(std.ParameterSharedPtr* ptr)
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
    public unsafe Layout.Parameter* op_MemberSelection()
    {
        // Unlike the other handles, the shared pointer is reinterpreted as an IParameterHolder
        // before ReadParameter resolves it.
        var result = Module1.ReadParameter((IParameterHolder*)pPtr);
        GC.KeepAlive(this);
        return result;
    }
}
