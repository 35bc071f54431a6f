// Stand-in for the native engine's OpenGL renderer and its global state: textures and pixel buffer
// objects are kept by id as bytes in memory, and nothing is drawn. A call that names an id the
// renderer doesn't hold, or bytes that don't fit, is refused with an ArgumentException.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal class EngineTexture
    {
        internal uint Width;
        internal uint Height;
        internal Layout.TextureFormat Format;
        internal Layout.TextureFilter MinFilter;
        internal Layout.TextureFilter MagFilter;
        internal byte[] Bytes;
    }

    internal class EnginePixelBuffer
    {
        internal Layout.PixelBufferObjectType Type;
        internal byte[] Bytes;
    }

    private static readonly Dictionary<uint, EngineTexture> _textures = new Dictionary<uint, EngineTexture>();
    private static readonly Dictionary<uint, EnginePixelBuffer> _pixelBuffers = new Dictionary<uint, EnginePixelBuffer>();
    private static uint _lastRendererId;

    private static ulong TexelBytes(Layout.TextureFormat _Format)
    {
        return _Format == Layout.TextureFormat.R32F ? 4uL : 12uL;
    }

    private static EngineTexture Texture(uint _Id)
    {
        if (!_textures.TryGetValue(_Id, out EngineTexture texture))
        {
            throw new ArgumentException("No texture " + _Id + ".");
        }
        return texture;
    }

    private static EnginePixelBuffer PixelBuffer(uint _Id)
    {
        if (!_pixelBuffers.TryGetValue(_Id, out EnginePixelBuffer buffer))
        {
            throw new ArgumentException("No pixel buffer object " + _Id + ".");
        }
        return buffer;
    }

    /// <summary>
    /// A new texture of width by height; its texels are copied from the data, or zero without it.
    /// </summary>
    internal static unsafe uint mipl_GLRenderer_createTexture(uint _Width, uint _Height, void* _Data, Layout.TextureFormat _Format, Layout.TextureFilter _MinFilter, Layout.TextureFilter _MagFilter)
    {
        var texture = new EngineTexture { Width = _Width, Height = _Height, Format = _Format, MinFilter = _MinFilter, MagFilter = _MagFilter, Bytes = new byte[_Width * _Height * TexelBytes(_Format)] };
        if (_Data != null)
        {
            Marshal.Copy((IntPtr)_Data, texture.Bytes, 0, texture.Bytes.Length);
        }
        _textures.Add(++_lastRendererId, texture);
        return _lastRendererId;
    }

    /// <summary>
    /// Fills a region of width by height at the texture's origin from the pixel buffer object.
    /// </summary>
    internal static void mipl_GLRenderer_updateTexture(uint _Texture, uint _Width, uint _Height, uint _PixelBuffer)
    {
        EngineTexture texture = Texture(_Texture);
        EnginePixelBuffer buffer = PixelBuffer(_PixelBuffer);
        ulong rowBytes = _Width * TexelBytes(texture.Format);
        if (_Width > texture.Width || _Height > texture.Height || rowBytes * _Height > (ulong)buffer.Bytes.Length)
        {
            throw new ArgumentException("The update does not fit texture " + _Texture + ".");
        }
        for (uint y = 0; y < _Height; y++)
        {
            Array.Copy(buffer.Bytes, (long)(y * rowBytes), texture.Bytes, (long)(y * texture.Width * TexelBytes(texture.Format)), (long)rowBytes);
        }
    }

    /// <summary>
    /// Fills the region of width by height at (x, y) from the data, which has the texture's format.
    /// </summary>
    internal static unsafe void mipl_GLRenderer_updateTexture(uint _Texture, Layout.TextureFormat _Format, uint _X, uint _Y, uint _Width, uint _Height, void* _Data)
    {
        EngineTexture texture = Texture(_Texture);
        if (_Format != texture.Format || (ulong)_X + _Width > texture.Width || (ulong)_Y + _Height > texture.Height)
        {
            throw new ArgumentException("The update does not fit texture " + _Texture + ".");
        }
        ulong rowBytes = _Width * TexelBytes(_Format);
        for (uint y = 0; y < _Height; y++)
        {
            Marshal.Copy((IntPtr)((byte*)_Data + y * rowBytes), texture.Bytes, (int)(((_Y + y) * texture.Width + _X) * TexelBytes(_Format)), (int)rowBytes);
        }
    }

    internal static void mipl_GLRenderer_setTextureFilter(uint _Texture, Layout.TextureFilter _MinFilter, Layout.TextureFilter _MagFilter)
    {
        EngineTexture texture = Texture(_Texture);
        texture.MinFilter = _MinFilter;
        texture.MagFilter = _MagFilter;
    }

    internal static uint mipl_GLRenderer_createPixelBufferObject(Layout.PixelBufferObjectType _Type, ulong _BytesCount)
    {
        _pixelBuffers.Add(++_lastRendererId, new EnginePixelBuffer { Type = _Type, Bytes = new byte[_BytesCount] });
        return _lastRendererId;
    }

    internal static unsafe void mipl_GLRenderer_updatePixelBufferObject(uint _PixelBuffer, void* _Data, ulong _BytesCount)
    {
        EnginePixelBuffer buffer = PixelBuffer(_PixelBuffer);
        if (_BytesCount > (ulong)buffer.Bytes.Length)
        {
            throw new ArgumentException("The update does not fit pixel buffer object " + _PixelBuffer + ".");
        }
        Marshal.Copy((IntPtr)_Data, buffer.Bytes, 0, (int)_BytesCount);
    }

    internal static void mipl_GLRenderer_deletePixelBufferObject(uint _PixelBuffer)
    {
        PixelBuffer(_PixelBuffer);
        _pixelBuffers.Remove(_PixelBuffer);
    }

    /// <summary>
    /// Forgets every texture and pixel buffer object.
    /// </summary>
    internal static void mipl_GLRenderer_tearDown()
    {
        _textures.Clear();
        _pixelBuffers.Clear();
    }

    /// <summary>
    /// Drops the engine's global state: its image reader and the renderer's objects.
    /// </summary>
    internal static void TearDownGlobalApi()
    {
        TearDownImageReader();
        mipl_GLRenderer_tearDown();
    }
}
