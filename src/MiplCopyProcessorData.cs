/*
 * Public-field data holders with no behavior: LayerWrapper nests child wrappers to form a layer
 * tree, the settings wrapper groups processing regions, sizes and mode flags, and
 * CopyProcessorData pairs a layer list with crop angle, location and size.
 */
using System.Collections.Generic;
using Common.ImageProcessing.Primitives;

namespace CyraTo;

public class LayerWrapper
{
    public List<LayerWrapper> Child;

    public IMiplBaseLayer Layer;
}

public class ImageProcessorSettingsWrapper
{
    public IntRect ProcessingROI;

    public IntRect FinalRect;

    public IntSize ProcessingSize;

    public bool IsApplyCrop;

    public bool IsPreviewQuality;

    public bool IsUseCache;

    public bool IsExportMode;

    public bool IsLensCorrectionPreview;
}

public class CropSettingWrapper
{
    public float CropAngle;

    public IntPoint CropLocation;

    public IntSize CropSize;
}

public class CopyProcessorData
{
    public List<LayerWrapper> Layers;

    public CropSettingWrapper cropSetting;
}
