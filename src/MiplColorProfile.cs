/*
 * Owns a native color-profile handle; Dispose(true) runs the managed cleanup step first, and the
 * finally block releases the handle even if that step throws.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraTo;

public class MiplColorProfile : IDisposable
{
    private readonly ProfileNativeHandle _miplProfile;

    private void DisposeManaged()
    {
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
                this.DisposeManaged();
            }
            finally
            {
                _miplProfile.Dispose();
            }
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
