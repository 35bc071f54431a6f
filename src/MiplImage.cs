using System;
using System.Runtime.InteropServices;
using Common.ImageProcessing.Primitives;

namespace CyraTo;

public partial class MiplImage : IMiplImage
{
    /// <summary>
    /// Owns the native image; the native pointer is cast to BaseImage for the shared width, height
    /// and load-state calls.
    /// </summary>
    private readonly ImageNativeHandle _image;

    private TemperatureTintData _imageTemperatureTint;

    private IResultFactory _factory;

    private IConvertImageHelper _helper;

    /// <inheritdoc />
    public virtual unsafe MiplImageLoadStateEnum GetLoadState()
    {
        Layout.ImageLoadState result = Module1.mipl_Image_getLoadState((Layout.BaseImage*)_image.op_MemberSelection());
        GC.KeepAlive(this);
        // The native load state is cast directly, so the managed enum must keep the same numeric
        // values.
        return (MiplImageLoadStateEnum)result;
    }

    /// <inheritdoc />
    public virtual unsafe int GetWidth()
    {
        int result = Module1.mipl_BaseImage_getWidth((Layout.BaseImage*)_image.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    public virtual unsafe int GetHeight()
    {
        int result = Module1.mipl_BaseImage_getHeight((Layout.BaseImage*)_image.op_MemberSelection());
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            try
            {
                // Managed state is released first; the native handle is freed in the finally block
                // even if that step throws.
                this.DisposeManaged();
            }
            finally
            {
                ((IDisposable)_image).Dispose();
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
