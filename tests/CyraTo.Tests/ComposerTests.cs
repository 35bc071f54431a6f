/*
 * Tests an editing session over an image: drawing strokes and the edit ids they add, mask
 * operations and which edits survive, erase mode and its event, answers for unknown ids, the
 * DumpState text, and release of the session after disposal. InSession writes an 8 x 4 PNG, opens
 * it and builds a composer on it. It passes the session's single layer id to the test body, then
 * disposes the image and deletes the file even if the body throws. Edits reads that layer's edit
 * ids, DrawStroke runs the start, stroke and finish calls in order, and Dump captures what
 * DumpState writes to the console.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.ImageProcessing.Base;
using Common.ImageProcessing.Base.Controls;
using Common.ImageProcessing.Base.EditType;
using Common.ImageProcessing.Primitives;
using Xunit;

namespace CyraTo.Tests
{
    public class ComposerTests
    {
        /// <summary>
        /// Every stroke in these tests uses this one brush: radius 3, full opacity.
        /// </summary>
        private static readonly RoundBrushSettings Brush = new RoundBrushSettings { Radius = 3, Opacity = 1 };

        /// <summary>
        /// Opens an 8 x 4 PNG (left half red, right half blue) in a session and hands the session
        /// and its one layer's id to the body; cleans up after it.
        /// </summary>
        private static void InSession(Action<IComposer, string, string> body)
        {
            string path = TestImages.WritePng(8, 4);
            IMiplImage image = TestImages.Open(path);
            try
            {
                using (IComposer composer = new ImageProcessing.Composer(image))
                {
                    // Single throws unless the freshly opened image gives exactly one layer.
                    body(composer, composer.GetLayersInfo().Single().Id, path);
                }
            }
            finally
            {
                ((IDisposable)image).Dispose();
                // The file is deleted only after the image built from it is disposed.
                File.Delete(path);
            }
        }

        private static List<string> Edits(IComposer composer)
        {
            return composer.GetLayersInfo().Single().EditIds;
        }

        private static string DrawStroke(IComposer composer, double x, double y)
        {
            // A stroke is one StartStroke, one Stroke at a point and one FinishStroke, and
            // FinishStroke returns the id of the edit the stroke went into.
            composer.StartStroke();
            composer.Stroke(new Offset(x, y), Brush);
            return composer.FinishStroke();
        }

        [Fact]
        public void EditingRunDrawsPicksAndRestoresALayer()
        {
            InSession((composer, layerId, path) =>
            {
                // A new session has no edits and counts only preset changes.
                Assert.Empty(Edits(composer));
                Assert.True(composer.HasOnlyPresetChanges());

                // One stroke after BeginDrawingForLayer adds exactly one non-empty edit id, and
                // the session then has more than preset changes.
                composer.BeginDrawingForLayer(layerId);
                string editId = DrawStroke(composer, 1, 1);
                Assert.False(string.IsNullOrEmpty(editId));
                Assert.Equal(new[] { editId }, Edits(composer));
                Assert.False(composer.HasOnlyPresetChanges());

                ImgMetadata metadata = composer.GetMetadata(layerId);
                Assert.Equal(8, metadata.Width);
                Assert.Equal(4, metadata.Height);
                Assert.Equal(path, metadata.FileName);

                // Only the named tool comes back. Its four parameters' min/max pairs are -5..5,
                // -100..100 twice, and 1..3, matching the factory's Exposure parameters.
                var tools = composer.GetToolParameters(layerId, new ToolDescription { Name = "Exposure" });
                Assert.Equal(new[] { "Exposure" }, tools.Keys);
                Assert.Equal(
                    new[] { -5f, 5f, -100f, 100f, -100f, 100f, 1f, 3f },
                    tools["Exposure"].Cast<MiplParameter>().SelectMany(parameter => new[] { parameter.GetMinValue(), parameter.GetMaxValue() }));

                var picked = new List<Color>();
                composer.ColorPickerRequested += picked.Add;
                // Pixel (1, 2) lies in the red left half and (6, 2) in the blue right half. Each
                // pick raises ColorPickerRequested once with the colour it picked, (1,0,0) and
                // then (0,0,1), and red gives the lower temperature.
                var red = composer.GetWhiteBalanceForPickedPoint(layerId, new IntPoint(1, 2));
                var blue = composer.GetWhiteBalanceForPickedPoint(layerId, new IntPoint(6, 2));
                Assert.True(red.Temperature < blue.Temperature, $"red {red.Temperature}, blue {blue.Temperature}");
                Assert.Equal(2, picked.Count);
                Assert.Equal(new[] { 1f, 0f, 0f, 0f, 0f, 1f }, picked.SelectMany(color => new[] { color.R, color.G, color.B }));

                // A removed layer is brought back at index 0 with the same id and the edit it had.
                composer.RemoveLayer(layerId);
                Assert.Empty(composer.GetLayersInfo());
                composer.ResurrectLayer(layerId, 0);
                Assert.Equal(layerId, composer.GetLayersInfo().Single().Id);
                Assert.Equal(new[] { editId }, Edits(composer));
            });
        }

        [Fact]
        public void MaskOperationsAnswerTheTargetEditAndDecideWhichEditsStay()
        {
            InSession((composer, layerId, path) =>
            {
                // Each BeginDrawingForLayer adds a new edit, which becomes the target that
                // FillMask, ClearMask and InvertMask return.
                composer.BeginDrawingForLayer(layerId);
                string inverted = Edits(composer).Last();
                Assert.Equal(inverted, composer.FillMask());
                Assert.Equal(inverted, composer.InvertMask());

                composer.BeginDrawingForLayer(layerId);
                string kept = Edits(composer).Last();
                Assert.Equal(kept, composer.ClearMask());
                Assert.Equal(kept, composer.InvertMask());

                composer.BeginDrawingForLayer(layerId);
                string cleared = composer.FillMask();
                composer.BeginDrawingForLayer(layerId);
                string reset = composer.FillMask();
                composer.ResetCurrentEdit(layerId);

                // BeginDrawingForEdit retargets an existing edit. After FinishDrawing there is no
                // target, so FillMask answers an empty string.
                composer.BeginDrawingForEdit(cleared, layerId);
                Assert.Equal(cleared, composer.ClearMask());
                composer.FinishDrawing();
                Assert.Equal(string.Empty, composer.FillMask());

                // All four edits stay until RemoveInactiveEdits. It keeps only kept, whose mask
                // was cleared and then inverted, and drops the edit that was filled then inverted,
                // the one filled then cleared, and the one filled then reset.
                Assert.Equal(new[] { inverted, kept, cleared, reset }, Edits(composer));
                composer.RemoveInactiveEdits(layerId);
                Assert.Equal(new[] { kept }, Edits(composer));
                // ResetLayer drops every edit, including the one still active.
                composer.ResetLayer(layerId);
                Assert.Empty(Edits(composer));
            });
        }

        [Fact]
        public void OnlyAnEraseModeStrokeAsksToEraseWhatItMasked()
        {
            InSession((composer, layerId, path) =>
            {
                int erases = 0;
                composer.EraseMaskedRequested += () => erases++;

                // A stroke in normal drawing mode does not raise EraseMaskedRequested.
                composer.BeginDrawingForLayer(layerId);
                string drawn = DrawStroke(composer, 1, 1);
                Assert.Equal(0, erases);

                // In erase mode the stroke still adds its own edit and raises the event once.
                composer.BeginEraseModeOnLayer(layerId);
                string erased = DrawStroke(composer, 6, 1);
                Assert.Equal(1, erases);
                Assert.Equal(new[] { drawn, erased }, Edits(composer));

                // After RestoreMasked and FinishEraseMode the erase edit counts as inactive and is
                // removed.
                composer.RestoreMasked();
                composer.FinishEraseMode();
                composer.RemoveInactiveEdits(layerId);
                Assert.Equal(new[] { drawn }, Edits(composer));

                // A later normal stroke leaves the count at 1, which shows that erase mode really
                // ended.
                composer.BeginDrawingForLayer(layerId);
                DrawStroke(composer, 1, 1);
                Assert.Equal(1, erases);
            });
        }

        [Fact]
        public void UnknownLayersAndToolsAnswerNothingAndChangeNothing()
        {
            InSession((composer, layerId, path) =>
            {
                int picks = 0;
                composer.ColorPickerRequested += color => picks++;
                // An unknown layer gives no white balance and raises no pick event.
                Assert.Null(composer.GetWhiteBalanceForPickedPoint("no-layer", new IntPoint(1, 1)));
                Assert.Equal(0, picks);
                Assert.Null(composer.GetMetadata("no-layer"));
                Assert.Empty(composer.GetToolParameters("no-layer", new ToolDescription { Name = "Exposure" }));
                // An unknown tool name on a real layer gives an empty result, not null.
                Assert.Empty(composer.GetToolParameters(layerId, new ToolDescription { Name = "NoSuchTool" }));

                // Removing or resurrecting an unknown layer neither throws nor touches the real
                // layer.
                composer.RemoveLayer("no-layer");
                composer.ResurrectLayer("no-layer", 0);
                Assert.Equal(layerId, composer.GetLayersInfo().Single().Id);
            });
        }

        [Fact]
        public void DumpStatePrintsTheLayersEditsAndFlagsTheCallerSet()
        {
            InSession((composer, layerId, path) =>
            {
                composer.BeginDrawingForLayer(layerId);
                string editId = DrawStroke(composer, 1, 1);
                // Moving the layer from index 0 to index 0 leaves the order as it was.
                composer.MoveLayers(0, 0);
                // Drawing for the edit's effect mask makes the dump show that edit as an effect
                // mask and name layerId/editId as the target.
                composer.BeginDrawingForEffectMask(editId, layerId);
                composer.SetContext(new ImageContext { VisibleArea = new IntRect(1, 2, 3, 4), Scale = 0.5f });
                composer.SetBrushMode(BrushModesEnum.Medium);
                composer.SetShowMask(true);
                composer.QuickPreviewOn();
                composer.DisableHighResolution();
                string first = Dump(composer);
                Assert.Contains($"layer {layerId}: 8x4 {path}", first);
                Assert.Contains($"edit {editId} (effect mask): ", first);
                Assert.Contains($"target: {layerId}/{editId}", first);
                // BrushModesEnum.Medium prints as MEDIUM_BRUSH. Erase mode stays off because it
                // was never begun.
                Assert.Contains("brush: MEDIUM_BRUSH, show mask: True, erase mode: off, quick preview: True, high resolution: False", first);
                // The rect (1, 2, 3, 4) prints as position 1,2 and size 3x4.
                Assert.Contains("context: area 1,2 3x4, scale 0.5;", first);

                composer.SetBrushMode(BrushModesEnum.Big);
                composer.SetShowMask(false);
                composer.QuickPreviewOff();
                composer.EnableHighResolution();
                // Big prints as BRUSH, and each flag reads back as last set.
                Assert.Contains("brush: BRUSH, show mask: False, erase mode: off, quick preview: False, high resolution: True", Dump(composer));
            });
        }

        [Fact]
        public void ADisposedSessionIsNoLongerHeldByItsCallbacks()
        {
            WeakReference session = null;
            // Only a weak reference leaves the lambda, so once InSession has disposed the
            // composer, nothing in the test keeps it alive.
            InSession((composer, layerId, path) => session = new WeakReference(composer));
            // The second collection reclaims objects whose finalizers ran during the wait. IsAlive
            // stays true if anything, such as a still-registered callback, holds the composer.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            Assert.False(session.IsAlive);
        }

        private static string Dump(IComposer composer)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            // Console.Out is replaced for the whole process while DumpState runs.
            Console.SetOut(output);
            try
            {
                composer.DumpState();
            }
            finally
            {
                // Restoring in finally keeps later console output out of this writer even when
                // DumpState throws.
                Console.SetOut(console);
            }
            return output.ToString();
        }
    }
}
