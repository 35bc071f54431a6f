// Declarations of the engine's types. Its objects are opaque and reached through pointers; the
// few values the wrapper builds on the stack or passes by value have the native size and are
// filled through the engine's constructors.
using System.Runtime.InteropServices;

namespace Layout
{
    public enum BlendModeType { Normal, Multiply, ColorBurn, Screen, Overlay, SoftLight, Darken, HardLight, Lighten, Difference, Subtract, Luminosity, Hue, Color }
    public enum ImageReaderErrorCode { IR_OK, IR_FALSE, IR_FILE_NOT_EXIST, IR_NOT_SUPPORTED_FORMAT, IR_NOT_SUPPORTED_IMAGE_SIZE }
    public enum BrushMode { BM_Brush, BM_Extended_Brush, BM_Erase, BM_Erase_Dodge_n_Burn }
    public enum ComposerBrushMode { PIXEL, MEDIUM_BRUSH, ROUGH_BRUSH, BRUSH }
    public enum CompressionType { LZW, RLE, LZV }
    public enum ExportFileType { TIFF, GIF, JPEG, JPG, JP2, PDF, PNG, PSD }
    public enum ResolutionUnits { DPI, DPC }
    public enum ImageLoadState { NOT_LOADED, LOADING, LOADED, FAILED }
    public enum TextureFormat { R32F, RGB32F }
    public enum TextureFilter { NEAREST, LINEAR }
    public enum PixelBufferObjectType { UNPACK, PACK }
    public enum HDRMergingPhaseName { }

    /// <summary>An integer rectangle: x, y, width, height.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct RectInt { }

    /// <summary>An integer size: width, height.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct SizeInt { }

    /// <summary>A point in floating-point coordinates: x, y.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct PointFloat { }

    /// <summary>An integer point: x, y.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct PointInt { }

    /// <summary>What the preview shows: the visible area of the image and the scale.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    public struct PreviewContext { }

    /// <summary>A crop: its angle and its rectangle.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    public struct CropDescription { }

    public struct AdjustmentLayer { }
    public struct AffineTransform { }
    public struct AffineTransformation { }
    public struct BaseBrushController { }
    public struct BaseImage { }
    public struct BaseLayer { }
    public struct Blob { }
    public struct BrushController { }
    public struct BrushSetting { }
    public struct ByteBlock { }
    public struct ColorProfile { }
    public struct Composer { }
    public struct EditInfo { }
    public struct Effect { }
    public struct EffectMaskInfo { }
    public struct EffectParametersContext { }
    public struct ExtLayerInfo { }
    public struct FloatBlock { }
    public struct HistogramColors { }
    public struct Image { }
    public struct ImageData { }
    public struct ImageHistogram { }
    public struct ImageLayer { }
    public struct ImageMetadata { }
    public struct ImageReader { }
    public struct MaskData { }
    public struct MaskImage { }
    public struct Parameter { }
    public struct ParameterDefinition { }
    public struct Point3 { }
    public struct PresetInfo { }
    public struct PreviewComposer { }
    public struct RenderedData { }
    public struct StateInfo { }
    public struct Transformation { }
    public struct cad { }
    public struct ccu { }
    public struct ccv { }
    public struct mipl_core { }
    public struct po { }
}
