/*
 * Wraps native image data behind an ImageDataNativeHandle, reporting its actual width, height and
 * byte count from the engine and the requested size from the value stored at creation. The visual
 * size is the engine's size again, returned as unsigned, and the data format is always reported as
 * RGB32F. Dispose clears the factory and helper and then releases the handle.
 */
using System;
using System.Runtime.InteropServices;
using Common.ImageProcessing.Primitives;

namespace CyraTo;

public partial class MiplImageData : IMiplImageData, ICommonImage
{
    private readonly ImageDataNativeHandle _imageData;

    private IResultFactory _factory;

    private IConvertImageHelper _helper;

    /// <summary>
    /// Kept unchanged from creation; the engine's width and height may differ from it.
    /// </summary>
    private IntSize _requestedSize;

    internal MiplImageData(ImageDataNativeHandle imageData, IntSize requestedSize, IResultFactory factory, IConvertImageHelper helper)
    {
        _imageData = imageData;
        _requestedSize = requestedSize;
        _factory = factory;
        _helper = helper;
    }

    private void DisposeManaged()
    {
        _factory = null;
        _helper = null;
    }

    /// <inheritdoc />
    public virtual unsafe int GetWidth()
    {
        int result = Module1.mipl_ImageData_getWidth(_imageData.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    public virtual unsafe int GetHeight()
    {
        int result = Module1.mipl_ImageData_getHeight(_imageData.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    public virtual uint RequestedImageWidth()
    {
        // A negative requested width wraps on the uint cast, e.g. -1 becomes 4294967295.
        return (uint)_requestedSize.Width;
    }

    /// <inheritdoc />
    public virtual uint RequestedImageHeight()
    {
        return (uint)_requestedSize.Height;
    }

    /// <inheritdoc />
    public virtual unsafe uint VisualWidth()
    {
        // Same engine call as GetWidth; only the return type differs.
        int result = Module1.mipl_ImageData_getWidth(_imageData.op_MemberSelection());
        GC.KeepAlive(this);
        return (uint)result;
    }

    /// <inheritdoc />
    public virtual unsafe uint VisualHeight()
    {
        int result = Module1.mipl_ImageData_getHeight(_imageData.op_MemberSelection());
        GC.KeepAlive(this);
        return (uint)result;
    }

    /// <inheritdoc />
    public virtual unsafe uint GetBytesCount()
    {
        uint result = (uint)Module1.mipl_ImageData_getBytesCount(_imageData.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    public virtual MiplGLTextureFormat GetDataFormat()
    {
        // Fixed whatever the engine data holds, so anything reading this format treats each pixel
        // as three 32-bit float channels.
        return MiplGLTextureFormat.RGB32F;
    }

    /// <inheritdoc />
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
                // Runs in finally so the native data is freed even if clearing the references
                // throws.
                _imageData.Dispose();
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
