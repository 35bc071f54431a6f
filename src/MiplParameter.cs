/*
 * Exposes a native engine parameter's range, default, current value and default/hidden state, each
 * read live from the engine by resolving a ParameterNativeHandle on every call. No value is
 * cached, so results follow any change the engine makes between calls. Disposing releases the
 * handle.
 */
using System;
using System.Runtime.InteropServices;
using Common.ImageProcessing.Base.Parameters;

namespace CyraTo;

public class MiplParameter : IMiplParameter, IParameter, IDisposable
{
    /// <summary>
    /// Owned by this object: set once in the constructor and disposed in Dispose(true).
    /// </summary>
    private readonly ParameterNativeHandle _parameter;

    internal MiplParameter(ParameterNativeHandle parameter)
    {
        _parameter = parameter;
    }

    /// <inheritdoc />
    public virtual unsafe float GetMaxValue()
    {
        float result = Module1.mipl_Parameter_getMaxValue(_parameter.op_MemberSelection());
        // KeepAlive after the native call keeps this wrapper, and so its handle, reachable until
        // the value has been read.
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    public virtual unsafe float GetMinValue()
    {
        float result = Module1.mipl_Parameter_getMinValue(_parameter.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    public virtual unsafe float GetDefaultValue()
    {
        float result = Module1.mipl_Parameter_getDefaultValue(_parameter.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    public virtual unsafe float GetValue()
    {
        float result = Module1.mipl_Parameter_getValue(_parameter.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsNonDefault()
    {
        bool result = Module1.mipl_Parameter_isNondefault(_parameter.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    [return: MarshalAs(UnmanagedType.U1)]
    public virtual unsafe bool IsHidden()
    {
        bool result = Module1.mipl_Parameter_isHidden(_parameter.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// Disposes only the handle; unlike MiplImage there is no managed state to clear first.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            _parameter.Dispose();
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
