using System;

namespace CyraTo;

/// <summary>
/// How a brush stroke changes the mask.
/// </summary>
public enum BrushModeEnum
{
    Brush,
    ExtendedBrush,
    Erase,
    EraseDodgeNBurn
}

/// <summary>
/// Where the image's first row and column lie, numbered as in the EXIF orientation tag.
/// </summary>
public enum ImageOrientationEnum
{
    TopLeftSide = 1,
    TopRightSide,
    BottomRightSide,
    BottomLeftSide,
    LeftSideTop,
    RightSideTop,
    RightSideBottom,
    LeftSideBottom
}

/// <summary>
/// The kind of an effect's optional data; None is the value for anything else.
/// </summary>
public enum OptionalDataEnum
{
    None = 0,
    ArrayReal = 1,
    ArrayParameter = 2,
    String = 4
}

/// <summary>
/// Same values as Layout.ImageLoadState.
/// </summary>
public enum MiplImageLoadStateEnum
{
    NotLoaded,
    Loading,
    Loaded,
    Failed
}

/// <summary>
/// Same values as Layout.TextureFormat.
/// </summary>
public enum MiplGLTextureFormat
{
    R32F,
    RGB32F
}

/// <summary>
/// Same values as Layout.TextureFilter.
/// </summary>
public enum MiplGLTextureFilter
{
    Nearest,
    Linear
}

/// <summary>
/// Same values as Layout.PixelBufferObjectType.
/// </summary>
public enum MiplGLPixelBufferObjectType
{
    Unpack,
    Pack
}

public enum ExportFileTypeEnum
{
    TIFF,
    GIF,
    JPEG,
    JPG,
    JP2,
    PDF,
    PNG,
    PSD
}

public enum ExportCompressionTypeEnum
{
    LZW,
    RLE,
    LZV
}

public enum ResolutionUnitsEnum
{
    DPI,
    DPC
}

public enum ColorProfileEnum
{
    SRGB,
    AdobeRGB,
    ProPhotoRGB
}

/// <summary>
/// How an image file is opened.
/// </summary>
[Flags]
public enum ImageOpenFlagWrapper
{
    NEW_RAW_READ = 1,
    APPLY_RAW_DEVELOP = 2
}

/// <summary>
/// Told the phase an HDR merge has reached.
/// </summary>
public delegate void ConnectHDRMergingDelegate(int phase);

/// <summary>
/// Told how far an inpainting run has got.
/// </summary>
public delegate void ImageInpaintProgressDelegate(double progress);
