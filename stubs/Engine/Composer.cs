// Stand-in for the native engine's editing session (its composer): it keeps the session's layers,
// each with its image and its edits (a float mask of the image's size per edit), the drawing target,
// the brush, the flags the editor sets, and the callbacks it was handed. It renders nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

internal partial class Module1
{
    internal class EngineEdit
    {
        internal string Id;
        internal float[] Mask;
        internal bool EffectMask;
    }

    internal class EngineComposerLayer
    {
        internal string Id;
        internal EngineImage Image;
        internal List<EngineEdit> Edits = new List<EngineEdit>();
    }

    internal class EngineComposer
    {
        internal List<EngineComposerLayer> Layers = new List<EngineComposerLayer>();
        internal Dictionary<string, EngineComposerLayer> Removed = new Dictionary<string, EngineComposerLayer>();
        internal EngineComposerLayer TargetLayer;
        internal EngineEdit TargetEdit;
        internal EngineComposerLayer EraseLayer;
        internal int StrokeDabs = -1;
        internal Layout.ComposerBrushMode BrushMode = Layout.ComposerBrushMode.PIXEL;
        internal bool ShowMask;
        internal bool QuickPreview;
        internal bool HighResolution = true;
        internal byte[] Context = new byte[sizeof(int) * 4 + sizeof(float)];
        internal byte[] Crop = new byte[32];
        internal IntPtr EraseWiresCallback;
        internal IntPtr EraseDustCallback;
        internal IntPtr EraseMaskedCallback;
        internal IntPtr ColorPickerCallback;
        internal int LastId;

        internal string NewId(string kind)
        {
            return kind + ++LastId;
        }

        internal EngineEdit NewEdit(EngineComposerLayer layer)
        {
            var edit = new EngineEdit { Id = NewId("edit"), Mask = new float[layer.Image.Data.Width * layer.Image.Data.Height] };
            layer.Edits.Add(edit);
            return edit;
        }
    }

    private static unsafe EngineComposer Session(Layout.Composer* _Composer)
    {
        return EngineHeld<EngineComposer>(_Composer);
    }

    private static unsafe EngineComposerLayer SessionLayer(Layout.Composer* _Composer, char* _LayerId)
    {
        string id = EngineString(_LayerId);
        return Session(_Composer).Layers.FirstOrDefault(layer => layer.Id == id);
    }

    /// <summary>
    /// Starts the session in the composer's block, with the image as its one layer.
    /// </summary>
    internal static unsafe void CreateComposer(Layout.Composer* _Composer, Layout.Image* _Image, IntPtr _EraseWires, IntPtr _EraseDust, IntPtr _EraseMasked, IntPtr _ColorPicker)
    {
        var session = new EngineComposer { EraseWiresCallback = _EraseWires, EraseDustCallback = _EraseDust, EraseMaskedCallback = _EraseMasked, ColorPickerCallback = _ColorPicker };
        session.Layers.Add(new EngineComposerLayer { Id = session.NewId("layer"), Image = EngineObject<EngineImage>(_Image) });
        EngineHold(_Composer, session);
    }

    /// <summary>
    /// Ends the session; the caller frees the block.
    /// </summary>
    internal static unsafe void DestroyComposer(Layout.Composer* _Composer)
    {
        EngineRelease(_Composer, 0u);
    }

    internal static unsafe ulong GetLayersCount(Layout.Composer* _Composer)
    {
        return (ulong)Session(_Composer).Layers.Count;
    }

    internal static unsafe void GetLayerId(Layout.Composer* _Composer, ulong _Index, std.NativeString* _Id)
    {
        EngineString(_Id, Session(_Composer).Layers[(int)_Index].Id);
    }

    internal static unsafe ulong GetLayerEditsCount(Layout.Composer* _Composer, ulong _Index)
    {
        return (ulong)Session(_Composer).Layers[(int)_Index].Edits.Count;
    }

    internal static unsafe void GetLayerEditId(Layout.Composer* _Composer, ulong _Index, ulong _Position, std.NativeString* _Id)
    {
        EngineString(_Id, Session(_Composer).Layers[(int)_Index].Edits[(int)_Position].Id);
    }

    internal static unsafe void MoveLayers(Layout.Composer* _Composer, ulong _Source, ulong _Destination)
    {
        List<EngineComposerLayer> layers = Session(_Composer).Layers;
        EngineComposerLayer layer = layers[(int)_Source];
        layers.RemoveAt((int)_Source);
        layers.Insert((int)_Destination, layer);
    }

    /// <summary>
    /// The layer leaves the session and is kept for ResurrectLayer; an unknown id changes nothing.
    /// </summary>
    internal static unsafe void RemoveLayer(Layout.Composer* _Composer, char* _LayerId)
    {
        EngineComposerLayer layer = SessionLayer(_Composer, _LayerId);
        if (layer != null)
        {
            Session(_Composer).Layers.Remove(layer);
            Session(_Composer).Removed[layer.Id] = layer;
        }
    }

    /// <summary>
    /// A removed layer comes back at the position, or last when the position lies past the end.
    /// </summary>
    internal static unsafe void ResurrectLayer(Layout.Composer* _Composer, char* _LayerId, ulong _Position)
    {
        EngineComposer session = Session(_Composer);
        if (session.Removed.TryGetValue(EngineString(_LayerId), out EngineComposerLayer layer))
        {
            session.Removed.Remove(layer.Id);
            session.Layers.Insert((int)Math.Min(_Position, (ulong)session.Layers.Count), layer);
        }
    }

    /// <summary>
    /// The layer loses all its edits.
    /// </summary>
    internal static unsafe void ResetLayer(Layout.Composer* _Composer, char* _LayerId)
    {
        EngineComposerLayer layer = SessionLayer(_Composer, _LayerId);
        if (layer != null)
        {
            layer.Edits.Clear();
        }
    }

    /// <summary>
    /// The layer loses the edits whose mask is empty everywhere.
    /// </summary>
    internal static unsafe void RemoveInactiveEdits(Layout.Composer* _Composer, char* _LayerId)
    {
        EngineComposerLayer layer = SessionLayer(_Composer, _LayerId);
        if (layer != null)
        {
            layer.Edits.RemoveAll(edit => edit.Mask.All(value => value == 0f));
        }
    }

    /// <summary>
    /// True while no layer holds an edit of its own.
    /// </summary>
    internal static unsafe bool HasOnlyPresetChanges(Layout.Composer* _Composer)
    {
        return Session(_Composer).Layers.All(layer => layer.Edits.Count == 0);
    }

    /// <summary>
    /// The catalogue's effect named as the tool, for a layer of the session; empty otherwise.
    /// </summary>
    internal static unsafe void GetToolEffect(Layout.Composer* _Composer, char* _LayerId, char* _ToolName, std.EffectSharedPtr* _Effect)
    {
        if (SessionLayer(_Composer, _LayerId) == null)
        {
            EngineHold(_Effect, null);
            return;
        }
        MakeEffect(_ToolName, _Effect);
    }

    /// <summary>
    /// Strokes go into a new edit of the layer.
    /// </summary>
    internal static unsafe void BeginDrawingForLayer(Layout.Composer* _Composer, char* _LayerId)
    {
        EngineComposerLayer layer = SessionLayer(_Composer, _LayerId);
        if (layer != null)
        {
            Session(_Composer).TargetLayer = layer;
            Session(_Composer).TargetEdit = Session(_Composer).NewEdit(layer);
        }
    }

    private static unsafe void TargetEdit(Layout.Composer* _Composer, char* _EditId, char* _LayerId, bool _EffectMask)
    {
        EngineComposerLayer layer = SessionLayer(_Composer, _LayerId);
        string editId = EngineString(_EditId);
        EngineEdit edit = layer?.Edits.FirstOrDefault(candidate => candidate.Id == editId);
        if (edit != null)
        {
            edit.EffectMask |= _EffectMask;
            Session(_Composer).TargetLayer = layer;
            Session(_Composer).TargetEdit = edit;
        }
    }

    internal static unsafe void BeginDrawingForEdit(Layout.Composer* _Composer, char* _EditId, char* _LayerId)
    {
        TargetEdit(_Composer, _EditId, _LayerId, false);
    }

    /// <summary>
    /// Strokes go into the edit's mask of the effect.
    /// </summary>
    internal static unsafe void BeginDrawingForEffectMask(Layout.Composer* _Composer, char* _EditId, char* _LayerId)
    {
        TargetEdit(_Composer, _EditId, _LayerId, true);
    }

    internal static unsafe void FinishDrawing(Layout.Composer* _Composer)
    {
        Session(_Composer).TargetLayer = null;
        Session(_Composer).TargetEdit = null;
    }

    internal static unsafe void StartStroke(Layout.Composer* _Composer)
    {
        Session(_Composer).StrokeDabs = 0;
    }

    /// <summary>
    /// Paints a disc of the radius around the point into the target's mask, each pixel keeping the
    /// larger value: the opacity itself with the PIXEL brush, falling off to the rim with the others.
    /// </summary>
    internal static unsafe void Stroke(Layout.Composer* _Composer, Layout.PointFloat* _Point, float _Radius, float _Opacity)
    {
        EngineComposer session = Session(_Composer);
        if (session.TargetEdit == null)
        {
            return;
        }
        EngineImageData image = session.TargetLayer.Image.Data;
        float pointX = *(float*)_Point;
        float pointY = *((float*)_Point + 1);
        for (int y = Math.Max(0, (int)(pointY - _Radius)); y <= Math.Min(image.Height - 1, (int)(pointY + _Radius)); y++)
        {
            for (int x = Math.Max(0, (int)(pointX - _Radius)); x <= Math.Min(image.Width - 1, (int)(pointX + _Radius)); x++)
            {
                double distance = Math.Sqrt((x - pointX) * (x - pointX) + (y - pointY) * (y - pointY));
                if (distance <= _Radius)
                {
                    float value = session.BrushMode == Layout.ComposerBrushMode.PIXEL ? _Opacity : _Opacity * (float)(1.0 - distance / Math.Max(_Radius, 1f));
                    int pixel = y * image.Width + x;
                    session.TargetEdit.Mask[pixel] = Math.Max(session.TargetEdit.Mask[pixel], value);
                }
            }
        }
        session.StrokeDabs++;
    }

    /// <summary>
    /// Answers the id of the edit the stroke went into. In erase mode the session then asks the
    /// editor to erase what the stroke masked.
    /// </summary>
    internal static unsafe void FinishStroke(Layout.Composer* _Composer, std.NativeString* _EditId)
    {
        EngineComposer session = Session(_Composer);
        session.StrokeDabs = -1;
        EngineString(_EditId, session.TargetEdit?.Id ?? string.Empty);
        if (session.EraseLayer != null)
        {
            ((delegate* unmanaged[Stdcall]<void>)session.EraseMaskedCallback)();
        }
    }

    private static unsafe void ChangeTargetMask(Layout.Composer* _Composer, std.NativeString* _EditId, Func<float, float> _Change)
    {
        EngineEdit edit = Session(_Composer).TargetEdit;
        if (edit != null)
        {
            for (int pixel = 0; pixel < edit.Mask.Length; pixel++)
            {
                edit.Mask[pixel] = _Change(edit.Mask[pixel]);
            }
        }
        EngineString(_EditId, edit?.Id ?? string.Empty);
    }

    internal static unsafe void ClearMask(Layout.Composer* _Composer, std.NativeString* _EditId)
    {
        ChangeTargetMask(_Composer, _EditId, value => 0f);
    }

    internal static unsafe void FillMask(Layout.Composer* _Composer, std.NativeString* _EditId)
    {
        ChangeTargetMask(_Composer, _EditId, value => 1f);
    }

    internal static unsafe void InvertMask(Layout.Composer* _Composer, std.NativeString* _EditId)
    {
        ChangeTargetMask(_Composer, _EditId, value => 1f - value);
    }

    internal static unsafe void SetBrushMode(Layout.Composer* _Composer, Layout.ComposerBrushMode _Mode)
    {
        Session(_Composer).BrushMode = _Mode;
    }

    internal static unsafe void SetShowMask(Layout.Composer* _Composer, bool _ShowMask)
    {
        Session(_Composer).ShowMask = _ShowMask;
    }

    /// <summary>
    /// Strokes then mark what to erase on the layer, in a new edit.
    /// </summary>
    internal static unsafe void BeginEraseModeOnLayer(Layout.Composer* _Composer, char* _LayerId)
    {
        EngineComposerLayer layer = SessionLayer(_Composer, _LayerId);
        if (layer != null)
        {
            EngineComposer session = Session(_Composer);
            session.EraseLayer = layer;
            session.TargetLayer = layer;
            session.TargetEdit = session.NewEdit(layer);
        }
    }

    /// <summary>
    /// Clears the mask of the edit being drawn, when it belongs to the layer.
    /// </summary>
    internal static unsafe void ResetCurrentEdit(Layout.Composer* _Composer, char* _LayerId)
    {
        EngineComposer session = Session(_Composer);
        if (session.TargetEdit != null && session.TargetLayer == SessionLayer(_Composer, _LayerId))
        {
            Array.Clear(session.TargetEdit.Mask, 0, session.TargetEdit.Mask.Length);
        }
    }

    /// <summary>
    /// In erase mode, brings back what was marked for erasing.
    /// </summary>
    internal static unsafe void RestoreMasked(Layout.Composer* _Composer)
    {
        EngineComposer session = Session(_Composer);
        if (session.EraseLayer != null && session.TargetEdit != null)
        {
            Array.Clear(session.TargetEdit.Mask, 0, session.TargetEdit.Mask.Length);
        }
    }

    internal static unsafe void FinishEraseMode(Layout.Composer* _Composer)
    {
        EngineComposer session = Session(_Composer);
        session.EraseLayer = null;
        session.TargetLayer = null;
        session.TargetEdit = null;
    }

    internal static unsafe void QuickPreviewOn(Layout.Composer* _Composer)
    {
        Session(_Composer).QuickPreview = true;
    }

    internal static unsafe void QuickPreviewOff(Layout.Composer* _Composer)
    {
        Session(_Composer).QuickPreview = false;
    }

    internal static unsafe void DisableHighResolution(Layout.Composer* _Composer)
    {
        Session(_Composer).HighResolution = false;
    }

    internal static unsafe void EnableHighResolution(Layout.Composer* _Composer)
    {
        Session(_Composer).HighResolution = true;
    }

    internal static unsafe void SetContext(Layout.Composer* _Composer, Layout.PreviewContext _Context)
    {
        byte[] context = Session(_Composer).Context;
        Marshal.Copy((IntPtr)(&_Context), context, 0, context.Length);
    }

    internal static unsafe void SetCropDescription(Layout.Composer* _Composer, Layout.CropDescription* _Crop)
    {
        Marshal.Copy((IntPtr)_Crop, Session(_Composer).Crop, 0, sizeof(Layout.CropDescription));
    }

    internal static unsafe void GetCropDescription(Layout.Composer* _Composer, Layout.CropDescription* _Crop)
    {
        Marshal.Copy(Session(_Composer).Crop, 0, (IntPtr)_Crop, sizeof(Layout.CropDescription));
    }

    /// <summary>
    /// Picks the pixel of the layer's image at the point (clamped into the image), hands it to the
    /// colour picker, and answers the white balance that would make it grey: warmer the bluer it is,
    /// more magenta the greener. False for a layer the session doesn't hold.
    /// </summary>
    internal static unsafe bool GetWhiteBalanceForPickedPoint(Layout.Composer* _Composer, char* _LayerId, Layout.PointInt* _Point, float* _Temperature, float* _Tint)
    {
        EngineComposerLayer layer = SessionLayer(_Composer, _LayerId);
        if (layer == null)
        {
            return false;
        }
        EngineImageData image = layer.Image.Data;
        int x = Math.Max(0, Math.Min(image.Width - 1, *(int*)_Point));
        int y = Math.Max(0, Math.Min(image.Height - 1, *((int*)_Point + 1)));
        var picked = new EngineImageData(1, 1, new float[3]);
        Array.Copy(image.Pixels, (y * image.Width + x) * 3, picked.Pixels, 0, 3);
        float red = picked.Pixels[0];
        float green = picked.Pixels[1];
        float blue = picked.Pixels[2];
        float sum = Math.Max(red + green + blue, 1e-6f);
        *_Temperature = 6500f + 3000f * (blue - red) / sum;
        *_Tint = 150f * (green - (red + blue) / 2f) / sum;

        void* rendered = EnginePointer(picked);
        ((delegate* unmanaged[Stdcall]<Layout.RenderedData*, void>)Session(_Composer).ColorPickerCallback)((Layout.RenderedData*)rendered);
        GCHandle.FromIntPtr((IntPtr)rendered).Free();
        return true;
    }

    internal static unsafe float* mipl_RenderedData_getData(Layout.RenderedData* _Data)
    {
        return (float*)EngineObject<EngineImageData>(_Data).Data();
    }

    /// <summary>
    /// The layer image's size and file; false for a layer the session doesn't hold.
    /// </summary>
    internal static unsafe bool GetMetadata(Layout.Composer* _Composer, char* _LayerId, int* _Width, int* _Height, std.NativeString* _FileName)
    {
        EngineComposerLayer layer = SessionLayer(_Composer, _LayerId);
        if (layer == null)
        {
            return false;
        }
        *_Width = layer.Image.Data.Width;
        *_Height = layer.Image.Data.Height;
        EngineString(_FileName, layer.Image.FileName);
        return true;
    }

    /// <summary>
    /// Prints the session's state to standard output.
    /// </summary>
    internal static unsafe void DumpState(Layout.Composer* _Composer)
    {
        EngineComposer session = Session(_Composer);
        Console.WriteLine("Composer: {0} layer(s), {1} removed", session.Layers.Count, session.Removed.Count);
        foreach (EngineComposerLayer layer in session.Layers)
        {
            Console.WriteLine("  layer {0}: {1}x{2} {3}", layer.Id, layer.Image.Data.Width, layer.Image.Data.Height, layer.Image.FileName);
            foreach (EngineEdit edit in layer.Edits)
            {
                Console.WriteLine("    edit {0}{1}: {2} masked pixel(s)", edit.Id, edit.EffectMask ? " (effect mask)" : "", edit.Mask.Count(value => value > 0f));
            }
        }
        Console.WriteLine("  target: {0}/{1}, stroke: {2}", session.TargetLayer?.Id ?? "-", session.TargetEdit?.Id ?? "-", session.StrokeDabs < 0 ? "none" : session.StrokeDabs + " dab(s)");
        Console.WriteLine("  brush: {0}, show mask: {1}, erase mode: {2}, quick preview: {3}, high resolution: {4}", session.BrushMode, session.ShowMask, session.EraseLayer?.Id ?? "off", session.QuickPreview, session.HighResolution);
        byte[] context = session.Context;
        Console.WriteLine("  context: area {0},{1} {2}x{3}, scale {4}; crop: {5}", BitConverter.ToInt32(context, 0), BitConverter.ToInt32(context, 4), BitConverter.ToInt32(context, 8), BitConverter.ToInt32(context, 12), BitConverter.ToSingle(context, 16), BitConverter.ToString(session.Crop));
    }
}
