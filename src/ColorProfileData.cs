/*
 * Tracks whether the default color profile is in use and, for a custom one, a native file-data
 * handle with its byte length; the handle is created empty and is released only by Dispose.
 */
using System;
using System.Runtime.InteropServices;

namespace CyraTo;

public class ColorProfileData : IDisposable
{
    public bool IsUseDefaultColorProfile;

    public readonly FileDataNativeHandle FileData;

    public int FileDataLength;

    public ColorProfileData()
    {
        FileData = new FileDataNativeHandle();
        IsUseDefaultColorProfile = true;
    }

    /// <summary>
    /// Goes back to the default profile; the file data counts no bytes.
    /// </summary>
    public void ResetProfile()
    {
        // Only the flag and the length change here; FileData keeps its native handle until
        // Dispose.
        IsUseDefaultColorProfile = true;
        FileDataLength = 0;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            FileData.Dispose();
        }
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
