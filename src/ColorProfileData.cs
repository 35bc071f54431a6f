using System;
using System.Runtime.InteropServices;

namespace CyraTo;

/// <summary>
/// Holds profile file bytes through a native handle; FileDataLength is kept separately from the
/// handle.
/// </summary>
public class ColorProfileData : IDisposable
{
    public bool IsUseDefaultColorProfile;

    public readonly FileDataNativeHandle FileData;

    public int FileDataLength;

    public void ResetProfile()
    {
    }

    /// <summary>
    /// Disposing this object frees the native file data, so FileData must not be used afterwards.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ((IDisposable)FileData).Dispose();
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
