/*
 * Tests a brush controller's float mask through the controller and through the mask it hands out:
 * clearing, filling, inverting, brush modes, reported sizes and unions of masks. The mask from
 * GetFullMask shows the controller's edits, so a test can change one and check the other. Results
 * are checked by inflating the compressed mask back into one float per pixel and comparing it with
 * the expected values. Every controller and mask is made inside a using block, so each is disposed
 * when its test ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using CyraTo;
using Xunit;

namespace CyraTo.Tests
{
    public class BrushTests
    {
        /// <summary>
        /// The mask's floats, inflated back from the compressed bytes.
        /// </summary>
        private static float[] Inflate(List<byte> compressed)
        {
            // The bytes are raw deflate data with no zlib or gzip header, so DeflateStream reads
            // them directly.
            using (var input = new DeflateStream(new MemoryStream(compressed.ToArray()), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                input.CopyTo(output);
                byte[] bytes = output.ToArray();
                // Each 4 bytes become one float, read in the machine's byte order: a 4 x 3 mask
                // inflates to 48 bytes, which become 12 floats.
                var values = new float[bytes.Length / sizeof(float)];
                Buffer.BlockCopy(bytes, 0, values, 0, bytes.Length);
                return values;
            }
        }

        [Fact]
        public void BrushMaskIsClearedFilledInvertedAndCompressed()
        {
            // 4 x 3 gives 12 pixels, which is the count every assertion below expects.
            using (var brush = new MiplBrushController(4, 3))
            using (MiplMaskImage mask = brush.GetFullMask())
            {
                // Clear after SetFill wins: all 12 pixels read as zero afterwards.
                brush.SetFill();
                brush.Clear();
                Assert.Equal(12, mask.ZeroPixelsCount());
                List<byte> cleared = brush.GetMaskCompressed();
                // Only once SetFill is followed by ForceDensityFeatherApplying does the check find
                // no zero pixel.
                brush.SetFill();
                brush.ForceDensityFeatherApplying();
                Assert.Equal(0, mask.ZeroPixelsCount());
                List<byte> filled = brush.GetMaskCompressed();
                // Inverting turns every 1 into 0, so one inversion gives 12 zero pixels and a
                // second one restores the fill.
                brush.Invert();
                Assert.Equal(12, mask.ZeroPixelsCount());
                brush.Invert();
                Assert.Equal(0, mask.ZeroPixelsCount());

                // The two snapshots differ as bytes and inflate to twelve 1s and twelve 0s.
                Assert.NotEqual(filled, cleared);
                Assert.Equal(Enumerable.Repeat(1f, 12), Inflate(filled));
                Assert.Equal(Enumerable.Repeat(0f, 12), Inflate(cleared));
            }
        }

        [Fact]
        public void BrushModesRoundTrip()
        {
            using (var brush = new MiplBrushController(4, 3))
            {
                // Each mode differs from the one before it, starting from the default Brush.
                foreach (BrushModeEnum mode in new[] { BrushModeEnum.EraseDodgeNBurn, BrushModeEnum.Brush, BrushModeEnum.Erase, BrushModeEnum.ExtendedBrush })
                {
                    // Each mode is read back right after it is set.
                    brush.SetBrushMode(mode);
                    Assert.Equal(mode, brush.GetBrushMode());
                }
            }
        }

        [Fact]
        public void FullMaskReportsItsSizeAndEdits()
        {
            using (var brush = new MiplBrushController(4, 3))
            using (MiplMaskImage mask = brush.GetFullMask())
            {
                // Area is 4 x 3 = 12 pixels, and the byte count is 12 x 4 = 48 because R32F keeps
                // one 4-byte float per pixel.
                Assert.Equal(4, mask.GetWidth());
                Assert.Equal(3, mask.GetHeight());
                Assert.Equal(12u, mask.GetArea());
                Assert.Equal(48u, mask.GetBytesCount());
                // 48 bytes is far below a megabyte and is reported as 0.
                Assert.Equal(0, mask.GetSizeInMBytes());
                Assert.Equal(4u, mask.RequestedImageWidth());
                Assert.Equal(3u, mask.RequestedImageHeight());
                Assert.Equal(MiplGLTextureFormat.R32F, mask.GetDataFormat());

                // Filling through the mask shows up in the controller's compressed data.
                mask.SetFilled();
                Assert.Equal(0, mask.ZeroPixelsCount());
                Assert.Equal(Enumerable.Repeat(1f, 12), Inflate(brush.GetMaskCompressed()));
                mask.SetEmpty();
                Assert.Equal(12, mask.ZeroPixelsCount());
                mask.Invert();
                Assert.Equal(0, mask.ZeroPixelsCount());

                // Inverting 0.25 gives 1 - 0.25 = 0.75 at every pixel, and none of them is zero.
                mask.SetFillWith(0.25f);
                mask.Invert();
                Assert.Equal(0, mask.ZeroPixelsCount());
                // The mask's own CompressMaskData gives data in the same format as the
                // controller's GetMaskCompressed.
                Assert.Equal(Enumerable.Repeat(0.75f, 12), Inflate(mask.CompressMaskData()));
            }
        }

        [Fact]
        public void UnionKeepsTheLargerValueWhereMasksOverlap()
        {
            using (var first = new MiplBrushController(4, 3))
            using (var second = new MiplBrushController(4, 3))
            using (var small = new MiplBrushController(3, 2))
            using (var dot = new MiplBrushController(1, 1))
            using (MiplMaskImage firstMask = first.GetFullMask())
            using (MiplMaskImage secondMask = second.GetFullMask())
            using (MiplMaskImage smallMask = small.GetFullMask())
            using (MiplMaskImage dotMask = dot.GetFullMask())
            {
                // A filled mask merged into an empty one leaves no zero pixel, because the larger
                // value is kept.
                first.SetFill();
                secondMask.UnionWithMask(firstMask);
                Assert.Equal(0, secondMask.ZeroPixelsCount());

                // Clearing second and merging it into the filled first still leaves first full: 1
                // beats 0.
                second.Clear();
                firstMask.UnionWithMask(secondMask);
                Assert.Equal(0, firstMask.ZeroPixelsCount());

                // A smaller mask reaches only its own rows and columns of the larger one: the
                // 3 x 2 mask is 0 at its first pixel and 1 elsewhere.
                dot.SetFill();
                smallMask.UnionWithMask(dotMask);
                small.Invert();
                secondMask.UnionWithMask(smallMask);
                // Pixels are listed row by row over 4 columns. Row 0 takes 0,1,1 from the small
                // mask and keeps its own 0, row 1 takes 1,1,1 and keeps its 0, and row 2 stays
                // 0,0,0,0.
                var expected = new[] { 0f, 1f, 1f, 0f, 1f, 1f, 1f, 0f, 0f, 0f, 0f, 0f };
                Assert.Equal(expected, Inflate(second.GetMaskCompressed()));

                // With density 1 and no feather, applying them changes no pixel.
                second.ForceDensityFeatherApplying();
                Assert.Equal(expected, Inflate(second.GetMaskCompressed()));
            }
        }
    }
}
