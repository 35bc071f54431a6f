/*
 * Wraps a native engine image behind an ImageNativeHandle and answers size, load-state and
 * image-data queries by resolving that handle on every call. GetImageData hands the factory and
 * helper on to each MiplImageData it creates, so those objects share them with this image. Dispose
 * clears the managed references first and then releases the handle, even if clearing throws.
 */
using System;
using System.Runtime.InteropServices;
using Common.ImageProcessing.Primitives;

namespace CyraTo;

public partial class MiplImage : IMiplImage
{
    /// <summary>
    /// Readonly and set only in the constructor; this object owns it, and Dispose(true) releases
    /// it.
    /// </summary>
    private readonly ImageNativeHandle _image;

    private TemperatureTintData _imageTemperatureTint;

    private IResultFactory _factory;

    private IConvertImageHelper _helper;

    internal MiplImage(ImageNativeHandle image, IResultFactory factory, IConvertImageHelper helper)
    {
        _image = image;
        _factory = factory;
        _helper = helper;
    }

    /// <summary>
    /// The engine's image, for the layers and the editing session built on it.
    /// </summary>
    internal unsafe Layout.Image* GetNativeImage()
    {
        Layout.Image* result = _image.op_MemberSelection();
        GC.KeepAlive(this);
        return result;
    }

    /// <inheritdoc />
    public virtual unsafe IMiplImageData GetImageData(IntSize requestedSize)
    {
        // The engine fits the image inside the requested size; the data keeps the request beside
        // the size it got.
        Layout.SizeInt size;
        // Allocates native storage for the shared pointer that the engine fills; the new
        // ImageDataNativeHandle then owns it and deletes it on release.
        std.ImageDataSharedPtr* data = (std.ImageDataSharedPtr*)Module1.@new(16uL);
        // ToNative converts the requested size into the local native struct used for this call.
        Module1.mipl_Image_getImageData(_image.op_MemberSelection(), Module1.ToNative(&size, requestedSize), data);
        GC.KeepAlive(this);
        return new MiplImageData(new ImageDataNativeHandle(data), requestedSize, _factory, _helper);
    }

    private void DisposeManaged()
    {
        _imageTemperatureTint = null;
        _factory = null;
        _helper = null;
    }

    /// <inheritdoc />
    public virtual unsafe MiplImageLoadStateEnum GetLoadState()
    {
        // The engine image is read through its BaseImage form, as GetWidth and GetHeight also do.
        Layout.ImageLoadState result = Module1.mipl_Image_getLoadState((Layout.BaseImage*)_image.op_MemberSelection());
        GC.KeepAlive(this);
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
                this.DisposeManaged();
            }
            finally
            {
                _image.Dispose();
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
