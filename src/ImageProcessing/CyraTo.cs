/*
 * Wraps a native photo-editing session and exposes it through the managed IComposer interface.
 * MiplApi owns a raw pointer to a native composer. Each of its methods marshals string ids to
 * UTF-16 pointers, calls the matching Module1 function, and copies native strings back into
 * managed ones. Composer forwards its overrides to MiplApi, converting int indices and managed
 * enums or contexts to native forms on the way. Composer also builds four managed callbacks before
 * the session exists and holds them alive through GC handles. DisposeNative tears the session down
 * before freeing those handles.
 */
using Common.ImageProcessing.Base;
using Common.ImageProcessing.Base.Adjustments;
using Common.ImageProcessing.Base.Controls;
using Common.ImageProcessing.Base.EditType;
using Common.ImageProcessing.Base.Parameters;
using Common.ImageProcessing.Primitives;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Common.ImageProcessing.Base.Edits;
using static Common.ImageProcessing.Primitives.Adjustments;
using static Common.ImageProcessing.Primitives.Auto;

namespace ImageProcessing
{
    /// <summary>
    /// Sole owner of the native composer block; every native call goes through the pointer it
    /// holds, so the object must stay undisposed while the session is in use.
    /// </summary>
    internal class MiplApi : IDisposable
    {
        /// <summary>
        /// Points to the 16-byte block allocated in the constructor and filled by CreateComposer;
        /// it is set back to null only in ReleaseNativeComposer.
        /// </summary>
        private unsafe Layout.Composer* _miplApi;

        public virtual event Action ImageDataChanged;

        /// <summary>
        /// Starts the engine's editing session on the image and hands it the callbacks it raises.
        /// </summary>
        public unsafe MiplApi(CyraTo.MiplImage image, IntPtr eraseWiresCallback, IntPtr eraseDustCallback, IntPtr eraseMaskedCallback, IntPtr colorPickerCallback)
        {
            // ReleaseNativeComposer destroys the composer and frees this 16-byte block.
            _miplApi = (Layout.Composer*)Module1.@new(16ul);
            // CreateComposer builds the composer inside the block just allocated and registers the
            // four native-callable function pointers it is handed.
            Module1.CreateComposer(_miplApi, image.GetNativeImage(), eraseWiresCallback, eraseDustCallback, eraseMaskedCallback, colorPickerCallback);
            // Keeps the managed image reachable until CreateComposer has returned, so the native
            // image pointer taken from it cannot lose its owner mid-call.
            GC.KeepAlive(image);
        }

        /// <summary>
        /// Joins the two strings with no separator before tracing: ("a", "b") is logged as "ab".
        /// </summary>
        public void PrintCLI(string str, string @string)
        {
            Trace.TraceInformation(str + @string);
        }

        public unsafe void MoveLayers(ulong sourceIdx, ulong destinationIdx)
        {
            Module1.MoveLayers(this._miplApi, sourceIdx, destinationIdx);
            // Keeps the wrapper reachable until the native call returns; every method here ends
            // the same way after using _miplApi.
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The session's layers in order, each with the ids of its edits.
        /// </summary>
        public unsafe IReadOnlyCollection<ExtendedLayerInfo> GetLayersInfo()
        {
            var layers = new List<ExtendedLayerInfo>();
            // Reads the layer count once, so indices 0 through count-1 follow the native order; a
            // session with no layers yields an empty list.
            ulong count = Module1.GetLayersCount(this._miplApi);
            for (ulong idx = 0; idx < count; ++idx)
            {
                var edits = new List<string>();
                // Edit ids are gathered per layer by position, so each EditIds list keeps the
                // layer's own edit order.
                ulong editsCount = Module1.GetLayerEditsCount(this._miplApi, idx);
                for (ulong pos = 0; pos < editsCount; ++pos)
                {
                    std.NativeString editId;
                    // The native call writes the id into the stack-local NativeString, which
                    // ToManagedString then copies into a managed string.
                    Module1.GetLayerEditId(this._miplApi, idx, pos, &editId);
                    edits.Add(Module1.ToManagedString(&editId));
                }

                std.NativeString layerId;
                Module1.GetLayerId(this._miplApi, idx, &layerId);
                // The layer's own id is fetched after its edits, and the entry is appended, so the
                // result index matches the native layer index.
                layers.Add(new ExtendedLayerInfo { Id = Module1.ToManagedString(&layerId), EditIds = edits });
            }

            GC.KeepAlive(this);
            return layers;
        }

        public unsafe void RemoveLayer(string layerId)
        {
            char* id;
            // The marshaler sets id to a UTF-16 copy of layerId that lives only for the using
            // block, so the native call has to stay inside it.
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                Module1.RemoveLayer(this._miplApi, id);
            }
            GC.KeepAlive(this);
        }

        public unsafe void RemoveInactiveEdits(string layerId)
        {
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                Module1.RemoveInactiveEdits(this._miplApi, id);
            }
            GC.KeepAlive(this);
        }

        public unsafe void ResetLayer(string layerId)
        {
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                Module1.ResetLayer(this._miplApi, id);
            }
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Brings a removed layer back at the position.
        /// </summary>
        public unsafe void ResurrectLayer(string layerId, ulong position)
        {
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                Module1.ResurrectLayer(this._miplApi, id, position);
            }
            GC.KeepAlive(this);
        }

        public unsafe bool HasOnlyPresetChanges()
        {
            // The native answer is read into a local first, so the KeepAlive can follow the native
            // call before the method returns.
            bool result = Module1.HasOnlyPresetChanges(this._miplApi);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        /// The parameters of the tool's effect for the layer, under the tool's name; empty when the
        /// engine has no such tool or layer.
        /// </summary>
        public unsafe Dictionary<string, List<IParameter>> GetToolParameters(string layerId, ToolDescription toolDescription)
        {
            var result = new Dictionary<string, List<IParameter>>();
            // Allocates a 16-byte native slot for the effect's shared pointer; GetToolEffect fills
            // it, and the code below decides who frees it.
            var effect = (std.EffectSharedPtr*)Module1.@new(16ul);
            char* id;
            char* name;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            using (new msclr.interop.UnicodeStringMarshaler(&name, toolDescription.Name))
            {
                // Both marshalled strings live only inside this nested using, which is why the
                // effect is fetched here and inspected afterwards.
                Module1.GetToolEffect(this._miplApi, id, name, effect);
            }

            // An empty shared pointer means no effect was found; the slot is then deleted right
            // away and the dictionary is returned empty.
            if (Module1.IsNullEffectSharedPtr(effect, null))
            {
                Module1.DeleteEffect(effect, 1u);
            }
            else
            {
                // When an effect is present, the EffectNativeHandle takes the slot, and the using
                // disposes the MiplEffect once its parameters are read.
                using (var tool = new CyraTo.MiplEffect(new CyraTo.EffectNativeHandle(effect), 0u))
                {
                    // ConvertAll only upcasts each parameter; the dictionary holds one entry,
                    // keyed by the tool name the caller passed.
                    result.Add(toolDescription.Name, tool.GetParameters().ConvertAll(parameter => (IParameter)parameter));
                }
            }

            GC.KeepAlive(this);
            return result;
        }

        public unsafe void BeginDrawingForLayer(string layerId)
        {
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                // Opens a drawing session targeting the layer itself; the edit and effect-mask
                // variants below do the same for a given edit or mask.
                Module1.BeginDrawingForLayer(this._miplApi, id);
            }
            GC.KeepAlive(this);
        }

        public unsafe void BeginDrawingForEdit(string editId, string layerId)
        {
            char* edit;
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&edit, editId))
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                Module1.BeginDrawingForEdit(this._miplApi, edit, id);
            }
            GC.KeepAlive(this);
        }

        public unsafe void BeginDrawingForEffectMask(string editId, string layerId)
        {
            char* edit;
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&edit, editId))
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                Module1.BeginDrawingForEffectMask(this._miplApi, edit, id);
            }
            GC.KeepAlive(this);
        }

        public unsafe void Stroke(Offset point, RoundBrushSettings brushSetting)
        {
            Layout.PointFloat position;
            // ToNative writes the managed offset into the stack-local native point; radius and
            // opacity go across as separate values rather than as a brush struct.
            Module1.Stroke(this._miplApi, Module1.ToNative(&position, point), brushSetting.Radius, brushSetting.Opacity);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The id of the edit the stroke went into.
        /// </summary>
        public unsafe string FinishStroke()
        {
            std.NativeString editId;
            // FinishStroke fills editId, and it is converted only after the KeepAlive, because the
            // NativeString is a local and needs no wrapper.
            Module1.FinishStroke(this._miplApi, &editId);
            GC.KeepAlive(this);
            return Module1.ToManagedString(&editId);
        }

        public unsafe void SetBrushMode(Layout.ComposerBrushMode brushMode)
        {
            Module1.SetBrushMode(this._miplApi, brushMode);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// ClearMask, FillMask and InvertMask all return the id of the edit the native side
        /// reports, using the same write-then-convert pattern as FinishStroke.
        /// </summary>
        public unsafe string ClearMask()
        {
            std.NativeString editId;
            Module1.ClearMask(this._miplApi, &editId);
            GC.KeepAlive(this);
            return Module1.ToManagedString(&editId);
        }

        public unsafe string FillMask()
        {
            std.NativeString editId;
            Module1.FillMask(this._miplApi, &editId);
            GC.KeepAlive(this);
            return Module1.ToManagedString(&editId);
        }

        public unsafe string InvertMask()
        {
            std.NativeString editId;
            Module1.InvertMask(this._miplApi, &editId);
            GC.KeepAlive(this);
            return Module1.ToManagedString(&editId);
        }

        public unsafe void SetShowMask(bool showMask)
        {
            Module1.SetShowMask(this._miplApi, showMask);
            GC.KeepAlive(this);
        }

        public unsafe void BeginEraseModeOnLayer(string layerId)
        {
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                Module1.BeginEraseModeOnLayer(this._miplApi, id);
            }
            GC.KeepAlive(this);
        }

        public unsafe void ResetCurrentEdit(string layerId)
        {
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                Module1.ResetCurrentEdit(this._miplApi, id);
            }
            GC.KeepAlive(this);
        }

        public unsafe void RestoreMasked()
        {
            Module1.RestoreMasked(this._miplApi);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The white balance that makes the picked pixel of the layer's image neutral; null for a
        /// layer the session doesn't hold.
        /// </summary>
        public unsafe TemperatureTint GetWhiteBalanceForPickedPoint(string layerId, IntPoint point)
        {
            float temperature;
            float tint;
            bool found;
            Layout.PointInt position;
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                // found reports whether the layer exists; temperature and tint are read only when
                // it is true, and otherwise the method returns null.
                found = Module1.GetWhiteBalanceForPickedPoint(this._miplApi, id, Module1.ToNative(&position, point), &temperature, &tint);
            }
            GC.KeepAlive(this);
            return found ? new TemperatureTint { Temperature = temperature, Tint = tint } : null;
        }

        /// <summary>
        /// The layer image's size and file; null for a layer the session doesn't hold.
        /// </summary>
        public unsafe ImgMetadata GetMetadata(string layerId)
        {
            int width;
            int height;
            bool found;
            std.NativeString fileName;
            char* id;
            using (new msclr.interop.UnicodeStringMarshaler(&id, layerId))
            {
                // width, height and fileName are used only when found is true, so ToManagedString
                // is never run on a string the native side did not fill.
                found = Module1.GetMetadata(this._miplApi, id, &width, &height, &fileName);
            }
            GC.KeepAlive(this);
            return found ? new ImgMetadata { Width = width, Height = height, FileName = Module1.ToManagedString(&fileName) } : null;
        }

        public unsafe void SetContext(Layout.PreviewContext context)
        {
            Module1.SetContext(this._miplApi, context);
            GC.KeepAlive(this);
        }

        public unsafe void DumpState()
        {
            Module1.DumpState(this._miplApi);
            GC.KeepAlive(this);
        }

        public unsafe void FinishDrawing()
        {
            Module1.FinishDrawing(this._miplApi);
            GC.KeepAlive(this);
        }

        public unsafe void StartStroke()
        {
            Module1.StartStroke(this._miplApi);
            GC.KeepAlive(this);
        }

        public unsafe void FinishEraseMode()
        {
            Module1.FinishEraseMode(this._miplApi);
            GC.KeepAlive(this);
        }

        public unsafe void QuickPreviewOn()
        {
            Module1.QuickPreviewOn(this._miplApi);
            GC.KeepAlive(this);
        }

        public unsafe void QuickPreviewOff()
        {
            Module1.QuickPreviewOff(this._miplApi);
            GC.KeepAlive(this);
        }

        public unsafe void SetCropDescription(Layout.CropDescription* cropDescription)
        {
            Module1.SetCropDescription(this._miplApi, cropDescription);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// The caller supplies the buffer; it is filled in place, and the same pointer comes back,
        /// so the call can be used inline.
        /// </summary>
        public unsafe Layout.CropDescription* GetCropDescription(Layout.CropDescription* cropDescription)
        {
            Module1.GetCropDescription(this._miplApi, cropDescription);
            GC.KeepAlive(this);
            return cropDescription;
        }

        public unsafe void DisableHighResolution()
        {
            Module1.DisableHighResolution(this._miplApi);
            GC.KeepAlive(this);
        }

        public unsafe void EnableHighResolution()
        {
            Module1.EnableHighResolution(this._miplApi);
            GC.KeepAlive(this);
        }

        private unsafe void ReleaseNativeComposer()
        {
            // The pointer is copied, tested and then cleared, so a second release finds null and
            // does nothing.
            Layout.Composer* composer = this._miplApi;
            if (composer != null)
            {
                // The composer is destroyed before its 16-byte block is deleted, since
                // DestroyComposer still works inside that memory.
                Module1.DestroyComposer(composer);
                Module1.delete(composer, 16ul);
                this._miplApi = null;
            }

            GC.KeepAlive(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Native memory is released only on the disposing path; Dispose(false) frees nothing,
            // so the composer goes away only through an explicit Dispose.
            if (disposing)
            {
                this.ReleaseNativeComposer();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            // SuppressFinalize goes with the explicit release, in the standard dispose pattern.
            GC.SuppressFinalize(this);
        }
    }

    public partial class Composer : BaseComposer, IComposer
    {
        /// <summary>
        /// Delegate shapes for native callbacks; their pointer arguments point into native memory
        /// and are valid only during the call.
        /// </summary>
        private unsafe delegate void AutoCropDelegate(EDGE* edges, float x, float y);
        private unsafe delegate void ColorPickerDelegate(Layout.RenderedData* data);
        private unsafe delegate void CreatePresetDelegate(Layout.PresetInfo* presetInfo);
        private unsafe delegate void CropDelegate(Layout.RenderedData* data);
        private unsafe delegate void DetectionDelegate(EDGE* edges);
        private delegate void EraseDelegate();
        private delegate void EventDelegate();
        private unsafe delegate void ExportDelegate(Layout.RenderedData* data);
        private unsafe delegate void ImageDataDelegate(Layout.RenderedData* data);
        private unsafe delegate void ImageLowDataDelegate(Layout.RenderedData* data);
        private unsafe delegate void ImageStateDelegate(Layout.StateInfo* stateInfo);

        /// <summary>
        /// Created in the constructor; DisposeNative tolerates its absence.
        /// </summary>
        private MiplApi _miplApi;
        /// <summary>
        /// These four function pointers are given to the native session, and each is valid only
        /// while its delegate is held by a handle in _callbackHandles.
        /// </summary>
        private IntPtr _eraseWiresCallback;
        private IntPtr _eraseDustCallback;
        private IntPtr _eraseMaskedCallback;
        private IntPtr _colorPickerCallback;
        /// <summary>
        /// Normal GC handles keep each callback delegate alive for the session's lifetime, because
        /// native code keeps only the raw function pointer, which does not root the delegate.
        /// </summary>
        private readonly List<GCHandle> _callbackHandles = new List<GCHandle>();
        private float _aspectX;
        private float _aspectY;
        private IntSize _originalSize;

        /// <summary>
        /// Opens the engine's editing session on the image, with the image as its one layer.
        /// </summary>
        public Composer(CyraTo.IMiplImage image)
        {
            // The callbacks are created first, because MiplApi's constructor passes their pointers
            // to the native session when it is built.
            _eraseWiresCallback = CreateEraseWiresCallback();
            _eraseDustCallback = CreateEraseDustCallback();
            _eraseMaskedCallback = CreateEraseMaskedCallback();
            _colorPickerCallback = CreateColorPickerCallback();
            // The interface is cast to the concrete MiplImage, so any other IMiplImage
            // implementation throws InvalidCastException here.
            _miplApi = new MiplApi((CyraTo.MiplImage)image, _eraseWiresCallback, _eraseDustCallback, _eraseMaskedCallback, _colorPickerCallback);
        }

        public override void SetContext(ImageContext imageContext)
        {
            // The managed context is converted to its native form here, so MiplApi deals only in
            // native types.
            Layout.PreviewContext context = Module1.ToNative(imageContext);
            _miplApi.SetContext(context);

            GC.KeepAlive(this);
        }

        public override IReadOnlyCollection<ExtendedLayerInfo> GetLayersInfo()
        {
            return _miplApi.GetLayersInfo();
        }

        public override void MoveLayers(int sourceIdx, int destinationIdx)
        {
            // In an unchecked context a negative index wraps around: (ulong)-1 becomes
            // 18446744073709551615.
            _miplApi.MoveLayers((ulong)sourceIdx, (ulong)destinationIdx);
        }

        public override void RemoveLayer(string layerId)
        {
            _miplApi.RemoveLayer(layerId);
        }

        public override void RemoveInactiveEdits(string layerId)
        {
            _miplApi.RemoveInactiveEdits(layerId);
        }

        public override void ResetLayer(string layerId)
        {
            _miplApi.ResetLayer(layerId);
        }

        public override void ResurrectLayer(string layerId, int position)
        {
            // The position goes through the same int-to-ulong cast as MoveLayers.
            _miplApi.ResurrectLayer(layerId, (ulong)position);
        }


        public override bool HasOnlyPresetChanges()
        {
            return _miplApi.HasOnlyPresetChanges();
        }

        public override Dictionary<string, List<IParameter>> GetToolParameters(string layerId, ToolDescription toolDescription)
        {
            return _miplApi.GetToolParameters(layerId, toolDescription);
        }

        public override void DumpState()
        {
            _miplApi.DumpState();
        }

        public override void BeginDrawingForLayer(string layerId)
        {
            _miplApi.BeginDrawingForLayer(layerId);
        }

        public override void BeginDrawingForEdit(string editId, string layerId)
        {
            _miplApi.BeginDrawingForEdit(editId, layerId);
        }

        public override void BeginDrawingForEffectMask(string editId, string layerId)
        {
            _miplApi.BeginDrawingForEffectMask(editId, layerId);
        }

        public override void FinishDrawing()
        {
            _miplApi.FinishDrawing();
        }

        public override void StartStroke()
        {
            _miplApi.StartStroke();
        }

        public override void Stroke(Offset point, RoundBrushSettings brushSetting)
        {
            _miplApi.Stroke(point, brushSetting);
        }

        public override string FinishStroke()
        {
            return _miplApi.FinishStroke();
        }

        public override void SetBrushMode(BrushModesEnum mode)
        {
            // The managed brush mode enum is mapped to the native one before it is forwarded.
            Layout.ComposerBrushMode brushMode = Module1.ToNative(mode);
            _miplApi.SetBrushMode(brushMode);
            GC.KeepAlive(this);
        }

        public override string ClearMask()
        {
            return _miplApi.ClearMask();
        }

        public override string FillMask()
        {
            return _miplApi.FillMask();
        }

        public override string InvertMask()
        {
            return _miplApi.InvertMask();
        }

        public override void SetShowMask(bool showMask)
        {
            _miplApi.SetShowMask(showMask);
        }

        public override void BeginEraseModeOnLayer(string layerid)
        {
            _miplApi.BeginEraseModeOnLayer(layerid);
        }

        public override void ResetCurrentEdit(string layerId)
        {
            _miplApi.ResetCurrentEdit(layerId);
        }

        public override void RestoreMasked()
        {
            _miplApi.RestoreMasked();
        }

        public override void FinishEraseMode()
        {
            _miplApi.FinishEraseMode();
        }

        public override void QuickPreviewOn()
        {
            _miplApi.QuickPreviewOn();
        }

        public override void QuickPreviewOff()
        {
            _miplApi.QuickPreviewOff();
        }

        public override TemperatureTint GetWhiteBalanceForPickedPoint(string layerId, IntPoint point)
        {
            return _miplApi.GetWhiteBalanceForPickedPoint(layerId, point);
        }

        public override ImgMetadata GetMetadata(string layerid)
        {
            return _miplApi.GetMetadata(layerid);
        }

        public override void DisableHighResolution()
        {
            _miplApi.DisableHighResolution();
        }

        public override void EnableHighResolution()
        {
            _miplApi.EnableHighResolution();
        }


        private IntPtr CreateEraseWiresCallback()
		{
            // The delegate is rooted with a GC handle before its function pointer is taken, so the
            // collector cannot reclaim it while native code may call it.
            EraseDelegate eraseDelegate = new EraseDelegate(RaiseMiplEraseWiresRequested);
            _callbackHandles.Add(GCHandle.Alloc(eraseDelegate));
            return Marshal.GetFunctionPointerForDelegate(eraseDelegate);
		}

        private IntPtr CreateEraseDustCallback()
        {
            EraseDelegate eraseDelegate = new EraseDelegate(RaiseMiplEraseDustRequested);
            _callbackHandles.Add(GCHandle.Alloc(eraseDelegate));
            return Marshal.GetFunctionPointerForDelegate(eraseDelegate);
        }

        private IntPtr CreateEraseMaskedCallback()
        {
            EraseDelegate eraseDelegate = new EraseDelegate(RaiseMiplEraseMaskedRequested);
            _callbackHandles.Add(GCHandle.Alloc(eraseDelegate));
            return Marshal.GetFunctionPointerForDelegate(eraseDelegate);
        }

        private unsafe IntPtr CreateColorPickerCallback()
        {
            // The same rooting is used for the color picker, whose native signature carries a
            // RenderedData pointer.
            ColorPickerDelegate colorPicker = new ColorPickerDelegate(RaiseMiplColorPickerRequested);
            _callbackHandles.Add(GCHandle.Alloc(colorPicker));
            return Marshal.GetFunctionPointerForDelegate(colorPicker);
        }

        private void RaiseMiplEraseWiresRequested()
        {
            RaiseEraseWiresRequested();
        }

        private void RaiseMiplEraseDustRequested()
        {
            RaiseEraseDustRequested();
        }

        private void RaiseMiplEraseMaskedRequested()
        {
            RaiseEraseMaskedRequested();
        }

        /// <summary>
        /// Invoked from native code with the picked pixel, rendered as one RGB32F value.
        /// </summary>
        private unsafe void RaiseMiplColorPickerRequested(Layout.RenderedData* data)
        {
            // The rendered data is read as floats, and its first three values become the red,
            // green and blue of the picked color.
            float* pixel = (float*)Module1.mipl_RenderedData_getData(data);
            RaiseColorPickerRequested(new Color(pixel[0], pixel[1], pixel[2]));
        }

        private void RaiseMiplEventProcessed()
        {
            // Forwards to the base class's finish notification, like the erase forwarders above.
            RaiseEventFinish();
        }

        /// <summary>
        /// Uses the null-conditional call because the wrapper may not have been created. Repeated
        /// calls are harmless, since the composer release clears its pointer. The callback handles
        /// are freed once the engine's session is gone, and cleared so that none is freed twice.
        /// </summary>
        protected override void DisposeNative()
        {
            _miplApi?.Dispose();
            _callbackHandles.ForEach(callbackHandle => callbackHandle.Free());
            _callbackHandles.Clear();
        }
    }
}
