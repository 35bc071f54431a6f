/*
 * Static wrappers over the engine's GL renderer that create, update and filter textures, manage
 * pixel buffer objects, and build the image info objects that feed them. Image-based calls read
 * the visual size, data pointer and format from an ICommonImageInfo and pass them on, converting
 * the managed filter and format enums to the engine's by numeric cast.
 */
using System.Windows.Media.Imaging;
using Common.ImageProcessing.Primitives;

namespace CyraTo;

public class MiplGLRenderer
{
    public static void TearDown()
    {
        Module1.mipl_GLRenderer_tearDown();
    }

    // Declared before the BitmapSource overload: Mono binds a call to the first overload whose
    // signature matches, reading each in turn, and without WPF it cannot read that one's.
    public static ICommonImageInfo CreatedNewImageInfo(string fileName, string colorProfile)
    {
        return new ImageProcessing.CreatedImageInfo(fileName, colorProfile);
    }

    public static ICommonImageInfo CreatedNewImageInfo(BitmapSource bitmapSource, string colorProfile)
    {
        return new ImageProcessing.CreatedImageInfo(bitmapSource, colorProfile);
    }

    public unsafe static uint CreateTexture(ICommonImageInfo image, MiplGLTextureFilter min_filter, MiplGLTextureFilter mag_filter)
    {
        uint width = image.VisualWidth();
        uint height = image.VisualHeight();
        // The as cast means only a CreatedImageInfo supplies data; any other ICommonImageInfo
        // gives null here, and calling getData then throws a NullReferenceException.
        void* data = (image as ImageProcessing.CreatedImageInfo).getData();
        // The format number is carried over unchanged, so the managed and engine format enums must
        // keep matching values.
        Layout.TextureFormat format = (Layout.TextureFormat)image.GetDataFormat();
        return Module1.mipl_GLRenderer_createTexture(width, height, data, format, (Layout.TextureFilter)min_filter, (Layout.TextureFilter)mag_filter);
    }

    public unsafe static uint CreateDynamicTexture(uint w, uint h, MiplGLTextureFormat fmt, MiplGLTextureFilter min_filter, MiplGLTextureFilter mag_filter)
    {
        // Unlike CreateTexture, this passes a null data pointer, giving the engine only a size,
        // format and filters.
        return Module1.mipl_GLRenderer_createTexture(w, h, null, (Layout.TextureFormat)fmt, (Layout.TextureFilter)min_filter, (Layout.TextureFilter)mag_filter);
    }

    public static void UpdateTexture(uint tex_id, uint w, uint h, uint pbo_id)
    {
        // This overload names a pixel buffer object instead of an image data pointer.
        Module1.mipl_GLRenderer_updateTexture(tex_id, w, h, pbo_id);
    }

    public unsafe static void UpdateTexture(uint tex_id, ICommonImageInfo image, uint ox, uint oy)
    {
        uint w = image.VisualWidth();
        uint h = image.VisualHeight();
        void* data = (image as ImageProcessing.CreatedImageInfo).getData();
        Layout.TextureFormat format = (Layout.TextureFormat)image.GetDataFormat();
        // Writes at offset (ox, oy) in the texture, over a region sized by the image's visual
        // width and height.
        Module1.mipl_GLRenderer_updateTexture(tex_id, format, ox, oy, w, h, data);
    }

    public static void SetTextureFilter(uint tex_id, MiplGLTextureFilter min_filter, MiplGLTextureFilter mag_filter)
    {
        Module1.mipl_GLRenderer_setTextureFilter(tex_id, (Layout.TextureFilter)min_filter, (Layout.TextureFilter)mag_filter);
    }

    public static uint CreatePixelBufferObject(MiplGLPixelBufferObjectType type, ulong bytes_count)
    {
        return Module1.mipl_GLRenderer_createPixelBufferObject((Layout.PixelBufferObjectType)type, bytes_count);
    }

    public unsafe static void UpdatePixelBufferObject(uint pbo_id, ICommonImageInfo image)
    {
        void* data = (image as ImageProcessing.CreatedImageInfo).getData();
        // Copies GetBytesCount bytes from the image's data pointer; the same CreatedImageInfo cast
        // as in CreateTexture applies.
        ulong bytes_count = image.GetBytesCount();
        Module1.mipl_GLRenderer_updatePixelBufferObject(pbo_id, data, bytes_count);
    }

    public static void DeletePixelBufferObject(uint pbo_id)
    {
        Module1.mipl_GLRenderer_deletePixelBufferObject(pbo_id);
    }
}
