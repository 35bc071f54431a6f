using System;
using System.Windows.Media.Imaging;
using Common.ImageProcessing.Primitives;

namespace CyraTo;

/// <summary>
/// A value handed back to the editor.
/// </summary>
public interface IResult<T>
{
    T GetData();

    IResult<T> SetResult(T data);
}

/// <summary>
/// Made by the editor; the library asks it for each result it hands back.
/// </summary>
public interface IResultFactory
{
    IResult<T> CreateResult<T>();
}

/// <summary>
/// Pixels held by the engine at a size.
/// </summary>
public interface ICommonImage : IDisposable
{
    int GetWidth();

    int GetHeight();

    uint RequestedImageWidth();

    uint RequestedImageHeight();

    uint VisualWidth();

    uint VisualHeight();

    uint GetBytesCount();

    MiplGLTextureFormat GetDataFormat();
}

/// <summary>
/// Pixels ready to be uploaded as a texture.
/// </summary>
public interface ICommonImageInfo
{
    uint VisualWidth();

    uint VisualHeight();

    uint GetBytesCount();

    MiplGLTextureFormat GetDataFormat();
}

public interface IMiplImageData : ICommonImage
{
}

public interface IMiplMaskImage : ICommonImage
{
    uint GetArea();

    int GetSizeInMBytes();

    void SetFilled();

    void SetEmpty();

    void SetFillWith(float value);

    void Invert();

    void UnionWithMask(IMiplMaskImage mask);

    int ZeroPixelsCount();
}

public interface IMiplImage : IDisposable
{
    MiplImageLoadStateEnum GetLoadState();

    int GetWidth();

    int GetHeight();

    IMiplImageData GetImageData(IntSize requestedSize);
}

public interface IImageReader : IDisposable
{
    IResult<MiplImageLoadResult> OpenImage(string fileName, long id);

    IResult<MiplImageLoadResult> OpenImage(string fileName, IntSize sizeResult, long id);

    IResult<IImageReader> CancelLoad(long id);

    IResult<IImageReader> CancelAllTasks();
}

public interface IMiplBaseLayer : IDisposable
{
    uint GetId();

    bool IsEnabled();

    void SetEnabled(bool flag);

    uint GetLevel();

    float GetOpacity();

    void SetOpacity(float opacity);

    float GetEffectAmount();

    void SetEffectAmount(float amount);

    MiplBlendMode GetBlendMode();

    void SetBlendMode(MiplBlendMode blendMode);
}

public interface IMiplParameter : IDisposable
{
    float GetMinValue();

    float GetMaxValue();

    float GetDefaultValue();

    float GetValue();

    bool IsNonDefault();

    bool IsHidden();
}

/// <summary>
/// Turns engine pixel buffers into WPF bitmaps.
/// </summary>
public interface IConvertImageHelper
{
    unsafe IResult<BitmapSource> ConvertImage(Layout.ByteBlock* data, int width, int height, int dpiX, int dpiY);

    unsafe IResult<BitmapSource> ConvertImageFloat(Layout.FloatBlock* data, int width, int height, int dpiX, int dpiY);
}
