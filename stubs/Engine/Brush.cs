// Stand-in for the native engine's brush: the brush setting, the layer whose mask a controller
// paints, and the mask itself, a float from 0 to 1 for each pixel.
using System;
using System.IO;
using System.IO.Compression;

internal partial class Module1
{
    internal class EngineMask
    {
        internal int Width;
        internal int Height;
        internal float[] Values;

        internal EngineMask(int width, int height)
        {
            Width = width;
            Height = height;
            Values = new float[width * height];
        }
    }

    internal class EngineBrushSetting
    {
        internal float Density = 1f;
        internal int Feather;
    }

    internal class EngineBrushLayer
    {
        internal EngineMask Mask;
    }

    internal class EngineBrushController
    {
        internal EngineBrushSetting Setting;
        internal EngineBrushLayer Layer;
        internal Layout.BrushMode Mode = Layout.BrushMode.BM_Brush;
    }

    internal static unsafe void CreateBrushSetting(std.BrushSettingSharedPtr* _Setting)
    {
        EngineHold(_Setting, new EngineBrushSetting());
    }

    internal static unsafe void CreateBrushLayer(std.BrushLayerSharedPtr* _Layer, int _Width, int _Height)
    {
        EngineHold(_Layer, new EngineBrushLayer { Mask = new EngineMask(_Width, _Height) });
    }

    internal static unsafe void CreateBrushController(std.BrushControllerSharedPtr* _Controller, std.BrushSettingSharedPtr* _Setting, std.BrushLayerSharedPtr* _Layer)
    {
        EngineHold(_Controller, new EngineBrushController { Setting = EngineHeld<EngineBrushSetting>(_Setting), Layer = EngineHeld<EngineBrushLayer>(_Layer) });
    }

    /// <summary>
    /// The controller lets go of its setting and layer.
    /// </summary>
    internal static unsafe void ReleaseBrushController(Layout.BrushController* _Controller)
    {
        var controller = EngineObject<EngineBrushController>(_Controller);
        controller.Setting = null;
        controller.Layer = null;
    }

    private static unsafe EngineMask ControllerMask(Layout.BrushController* _Controller)
    {
        return EngineObject<EngineBrushController>(_Controller).Layer.Mask;
    }

    internal static unsafe void FillBrushMask(Layout.BrushController* _Controller)
    {
        FillMaskWith(ControllerMask(_Controller), 1f);
    }

    internal static unsafe void ClearBrushMask(Layout.BrushController* _Controller)
    {
        FillMaskWith(ControllerMask(_Controller), 0f);
    }

    internal static unsafe void InvertBrushMask(Layout.BrushController* _Controller)
    {
        InvertMaskValues(ControllerMask(_Controller));
    }

    /// <summary>
    /// Scales the mask by the setting's density, then blurs it over the feather's radius in pixels.
    /// </summary>
    internal static unsafe void ForceBrushDensityFeatherApplying(Layout.BrushController* _Controller)
    {
        var controller = EngineObject<EngineBrushController>(_Controller);
        EngineMask mask = controller.Layer.Mask;
        int radius = controller.Setting.Feather;
        var values = new float[mask.Values.Length];
        for (int y = 0; y < mask.Height; y++)
        {
            for (int x = 0; x < mask.Width; x++)
            {
                float sum = 0f;
                int count = 0;
                for (int j = Math.Max(0, y - radius); j <= Math.Min(mask.Height - 1, y + radius); j++)
                {
                    for (int i = Math.Max(0, x - radius); i <= Math.Min(mask.Width - 1, x + radius); i++)
                    {
                        sum += mask.Values[j * mask.Width + i];
                        count++;
                    }
                }
                values[y * mask.Width + x] = sum / count * controller.Setting.Density;
            }
        }
        mask.Values = values;
    }

    internal static unsafe void SetBaseBrushMode(Layout.BaseBrushController* _Controller, Layout.BrushMode _Mode)
    {
        EngineObject<EngineBrushController>(_Controller).Mode = _Mode;
    }

    internal static unsafe Layout.BrushMode GetBaseBrushMode(Layout.BaseBrushController* _Controller)
    {
        return EngineObject<EngineBrushController>(_Controller).Mode;
    }

    /// <summary>
    /// The controller's mask, shared into both holders.
    /// </summary>
    internal static unsafe void GetFullMask(Layout.BrushController* _Controller, std.MaskImageSharedPtr* _Image, std.MaskDataSharedPtr* _Data)
    {
        EngineMask mask = EngineObject<EngineBrushController>(_Controller).Layer?.Mask;
        EngineHold(_Image, mask);
        EngineHold(_Data, mask);
    }

    internal static unsafe void DeleteBrushControllerPtr(std.BrushControllerSharedPtr* _Controller, uint _Flags)
    {
        EngineRelease(_Controller, _Flags);
    }

    internal static unsafe void DeleteBrushSettingPtr(std.BrushSettingSharedPtr* _Setting, uint _Flags)
    {
        EngineRelease(_Setting, _Flags);
    }

    internal static unsafe void DeleteBrushLayerPtr(std.BrushLayerSharedPtr* _Layer, uint _Flags)
    {
        EngineRelease(_Layer, _Flags);
    }

    internal static unsafe void DeleteMaskImagePtr(std.MaskImageSharedPtr* _Mask, uint _Flags)
    {
        EngineRelease(_Mask, _Flags);
    }

    internal static unsafe void DeleteMaskDataPtr(std.MaskDataSharedPtr* _Mask, uint _Flags)
    {
        EngineRelease(_Mask, _Flags);
    }

    internal static unsafe int GetMaskWidth(Layout.MaskData* _Mask)
    {
        return EngineObject<EngineMask>(_Mask).Width;
    }

    internal static unsafe int GetMaskHeight(Layout.MaskData* _Mask)
    {
        return EngineObject<EngineMask>(_Mask).Height;
    }

    internal static unsafe ulong GetMaskArea(Layout.MaskData* _Mask)
    {
        return (ulong)EngineObject<EngineMask>(_Mask).Values.LongLength;
    }

    internal static unsafe ulong GetMaskBytesCount(Layout.MaskData* _Mask)
    {
        return (ulong)EngineObject<EngineMask>(_Mask).Values.LongLength * sizeof(float);
    }

    /// <summary>
    /// Whole mebibytes, rounded down.
    /// </summary>
    internal static unsafe ulong GetMaskSizeInMBytes(Layout.MaskData* _Mask)
    {
        return GetMaskBytesCount(_Mask) / (1024uL * 1024uL);
    }

    internal static unsafe void SetMaskFilled(Layout.MaskImage* _Mask)
    {
        FillMaskWith(EngineObject<EngineMask>(_Mask), 1f);
    }

    internal static unsafe void SetMaskEmpty(Layout.MaskImage* _Mask)
    {
        FillMaskWith(EngineObject<EngineMask>(_Mask), 0f);
    }

    internal static unsafe void SetMaskFillWith(Layout.MaskImage* _Mask, float _Value)
    {
        FillMaskWith(EngineObject<EngineMask>(_Mask), _Value);
    }

    internal static unsafe void InvertMask(Layout.MaskImage* _Mask)
    {
        InvertMaskValues(EngineObject<EngineMask>(_Mask));
    }

    internal static unsafe ulong GetMaskZeroPixelsCount(Layout.MaskImage* _Mask)
    {
        ulong count = 0;
        foreach (float value in EngineObject<EngineMask>(_Mask).Values)
        {
            if (value == 0f)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Each pixel of the first mask keeps the larger of its value and the second mask's, where the
    /// two masks overlap.
    /// </summary>
    internal static unsafe void UniteMasks(Layout.MaskImage* _Mask, Layout.MaskImage* _Other)
    {
        EngineMask mask = EngineObject<EngineMask>(_Mask);
        EngineMask other = EngineObject<EngineMask>(_Other);
        for (int y = 0; y < Math.Min(mask.Height, other.Height); y++)
        {
            for (int x = 0; x < Math.Min(mask.Width, other.Width); x++)
            {
                int pixel = y * mask.Width + x;
                mask.Values[pixel] = Math.Max(mask.Values[pixel], other.Values[y * other.Width + x]);
            }
        }
    }

    /// <summary>
    /// The mask's floats, as bytes, through a deflate stream into the byte vector.
    /// </summary>
    internal static unsafe void CompressMask(Layout.MaskImage* _Mask, std.ByteVector* _Compressed)
    {
        float[] values = EngineObject<EngineMask>(_Mask).Values;
        var bytes = new byte[values.Length * sizeof(float)];
        Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
        using (var compressed = new MemoryStream())
        {
            using (var deflate = new DeflateStream(compressed, CompressionMode.Compress))
            {
                deflate.Write(bytes, 0, bytes.Length);
            }
            EngineBytes(_Compressed, compressed.ToArray());
        }
    }

    private static void FillMaskWith(EngineMask mask, float value)
    {
        for (int pixel = 0; pixel < mask.Values.Length; pixel++)
        {
            mask.Values[pixel] = value;
        }
    }

    private static void InvertMaskValues(EngineMask mask)
    {
        for (int pixel = 0; pixel < mask.Values.Length; pixel++)
        {
            mask.Values[pixel] = 1f - mask.Values[pixel];
        }
    }
}
