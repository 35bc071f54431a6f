/*
 * Holds red, green and blue channels as public floats; Dispose has nothing to free and only
 * suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraTo;

public class PixelRGBFloat : IDisposable
{
    public float R;

    public float G;

    public float B;

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
