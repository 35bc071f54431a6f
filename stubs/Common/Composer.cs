// Stand-in for the photo editor's shared contracts, which can't be had here: the editing session's
// interface, the base class that raises its events, and the values its calls take and give.
using System;
using System.Collections.Generic;
using Common.ImageProcessing.Base.Adjustments;
using Common.ImageProcessing.Base.Controls;
using Common.ImageProcessing.Base.EditType;
using Common.ImageProcessing.Base.Edits;
using Common.ImageProcessing.Base.Parameters;
using Common.ImageProcessing.Primitives;

namespace Common.ImageProcessing.Base.Adjustments
{
    public class TemperatureTint
    {
        public float Temperature { get; set; }

        public float Tint { get; set; }
    }
}

namespace Common.ImageProcessing.Base.Controls
{
    /// <summary>
    /// A round brush: its radius in image pixels and the mask value it paints.
    /// </summary>
    public class RoundBrushSettings
    {
        public float Radius { get; set; }

        public float Opacity { get; set; }
    }
}

namespace Common.ImageProcessing.Base.EditType
{
    /// <summary>
    /// A tool, named as the effect it edits.
    /// </summary>
    public class ToolDescription
    {
        public string Name { get; set; }
    }
}

namespace Common.ImageProcessing.Base.Edits
{
    /// <summary>
    /// A layer of the session and the ids of its edits.
    /// </summary>
    public class ExtendedLayerInfo
    {
        public string Id { get; set; }

        public List<string> EditIds { get; set; }
    }
}

namespace Common.ImageProcessing.Base.Parameters
{
    public interface IParameter
    {
    }
}

namespace Common.ImageProcessing.Base
{
    /// <summary>
    /// What the preview shows: the visible area of the image and its scale.
    /// </summary>
    public class ImageContext
    {
        public IntRect VisibleArea { get; set; }

        public float Scale { get; set; }
    }

    public class ImgMetadata
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public string FileName { get; set; }
    }

    public interface IComposer : IDisposable
    {
        event Action EraseWiresRequested;

        event Action EraseDustRequested;

        event Action EraseMaskedRequested;

        event Action EventFinished;

        event Action<Color> ColorPickerRequested;

        void SetContext(ImageContext imageContext);

        IReadOnlyCollection<ExtendedLayerInfo> GetLayersInfo();

        void MoveLayers(int sourceIdx, int destinationIdx);

        void RemoveLayer(string layerId);

        void RemoveInactiveEdits(string layerId);

        void ResetLayer(string layerId);

        void ResurrectLayer(string layerId, int position);

        bool HasOnlyPresetChanges();

        Dictionary<string, List<IParameter>> GetToolParameters(string layerId, ToolDescription toolDescription);

        void DumpState();

        void BeginDrawingForLayer(string layerId);

        void BeginDrawingForEdit(string editId, string layerId);

        void BeginDrawingForEffectMask(string editId, string layerId);

        void FinishDrawing();

        void StartStroke();

        void Stroke(Offset point, RoundBrushSettings brushSetting);

        string FinishStroke();

        void SetBrushMode(BrushModesEnum mode);

        string ClearMask();

        string FillMask();

        string InvertMask();

        void SetShowMask(bool showMask);

        void BeginEraseModeOnLayer(string layerid);

        void ResetCurrentEdit(string layerId);

        void RestoreMasked();

        void FinishEraseMode();

        void QuickPreviewOn();

        void QuickPreviewOff();

        TemperatureTint GetWhiteBalanceForPickedPoint(string layerId, IntPoint point);

        ImgMetadata GetMetadata(string layerid);

        void DisableHighResolution();

        void EnableHighResolution();
    }

    /// <summary>
    /// Holds the session's events; an engine's composer raises them through the Raise methods.
    /// </summary>
    public abstract class BaseComposer : IComposer
    {
        public event Action EraseWiresRequested;

        public event Action EraseDustRequested;

        public event Action EraseMaskedRequested;

        public event Action EventFinished;

        public event Action<Color> ColorPickerRequested;

        public abstract void SetContext(ImageContext imageContext);

        public abstract IReadOnlyCollection<ExtendedLayerInfo> GetLayersInfo();

        public abstract void MoveLayers(int sourceIdx, int destinationIdx);

        public abstract void RemoveLayer(string layerId);

        public abstract void RemoveInactiveEdits(string layerId);

        public abstract void ResetLayer(string layerId);

        public abstract void ResurrectLayer(string layerId, int position);

        public abstract bool HasOnlyPresetChanges();

        public abstract Dictionary<string, List<IParameter>> GetToolParameters(string layerId, ToolDescription toolDescription);

        public abstract void DumpState();

        public abstract void BeginDrawingForLayer(string layerId);

        public abstract void BeginDrawingForEdit(string editId, string layerId);

        public abstract void BeginDrawingForEffectMask(string editId, string layerId);

        public abstract void FinishDrawing();

        public abstract void StartStroke();

        public abstract void Stroke(Offset point, RoundBrushSettings brushSetting);

        public abstract string FinishStroke();

        public abstract void SetBrushMode(BrushModesEnum mode);

        public abstract string ClearMask();

        public abstract string FillMask();

        public abstract string InvertMask();

        public abstract void SetShowMask(bool showMask);

        public abstract void BeginEraseModeOnLayer(string layerid);

        public abstract void ResetCurrentEdit(string layerId);

        public abstract void RestoreMasked();

        public abstract void FinishEraseMode();

        public abstract void QuickPreviewOn();

        public abstract void QuickPreviewOff();

        public abstract TemperatureTint GetWhiteBalanceForPickedPoint(string layerId, IntPoint point);

        public abstract ImgMetadata GetMetadata(string layerid);

        public abstract void DisableHighResolution();

        public abstract void EnableHighResolution();

        protected abstract void DisposeNative();

        protected void RaiseEraseWiresRequested()
        {
            EraseWiresRequested?.Invoke();
        }

        protected void RaiseEraseDustRequested()
        {
            EraseDustRequested?.Invoke();
        }

        protected void RaiseEraseMaskedRequested()
        {
            EraseMaskedRequested?.Invoke();
        }

        protected void RaiseEventFinish()
        {
            EventFinished?.Invoke();
        }

        protected void RaiseColorPickerRequested(Color color)
        {
            ColorPickerRequested?.Invoke(color);
        }

        public void Dispose()
        {
            DisposeNative();
            GC.SuppressFinalize(this);
        }
    }
}
