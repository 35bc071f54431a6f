/*
 * Tests opening images through the global reader, image data sizes, uploads through the global
 * renderer with textures and pixel buffer objects, engine teardown, and colour profile data. xUnit
 * builds a new instance for each test, so each test writes its own 40 x 30 PNG, and Dispose
 * deletes it. Each test uses its own load ids, from 101 to 108, so cancelling one id cannot affect
 * another test's load. AssertLoaded checks the error code and also that an image comes back
 * exactly when loading succeeded.
 */
using System;
using System.IO;
using System.Linq;
using Common.ImageProcessing.Primitives;
using CyraTo;
using Xunit;

namespace CyraTo.Tests
{
    /// <summary>
    /// The engine's reader and renderer are global, and MiplInit.TearDown drops both: every test
    /// that opens, cancels, uploads or tears down belongs to this one collection.
    /// </summary>
    [Collection("Engine global state")]
    public class ImageTests : IDisposable
    {
        private readonly string _png = TestImages.WritePng(40, 30);

        private readonly MiplImageReader _reader = new MiplImageReader(new ResultFactory(), null);

        public void Dispose()
        {
            File.Delete(_png);
        }

        private static void AssertLoaded(MiplReaderErrorCode expected, MiplImageLoadResult loaded)
        {
            // Both codes are cast to the same enum type before comparing, so they are compared by
            // number.
            Assert.Equal((Layout.ImageReaderErrorCode)expected, (Layout.ImageReaderErrorCode)loaded.LoadResult);
            // An image is present exactly when the result is IR_OK.
            Assert.Equal(expected == MiplReaderErrorCode.IR_OK, loaded.Image != null);
        }

        [Fact]
        public void AnImageOpensWholeOrFittedInsideASize()
        {
            MiplImageLoadResult whole = _reader.OpenImage(_png, 101).GetData();
            AssertLoaded(MiplReaderErrorCode.IR_OK, whole);
            Assert.Equal(40, whole.Image.GetWidth());
            Assert.Equal(30, whole.Image.GetHeight());
            Assert.Equal(MiplImageLoadStateEnum.Loaded, whole.Image.GetLoadState());

            // Fitting 40 x 30 inside 20 x 20 keeps the aspect ratio: the factor 0.5 gives 20 x 15.
            MiplImageLoadResult fitted = _reader.OpenImage(_png, new IntSize(20, 20), 102).GetData();
            AssertLoaded(MiplReaderErrorCode.IR_OK, fitted);
            Assert.Equal(20, fitted.Image.GetWidth());
            Assert.Equal(15, fitted.Image.GetHeight());
        }

        [Fact]
        public void AMissingFileOrOneThatIsNoImageGivesNoImage()
        {
            // The file has a .png name but holds text, so only its content can make it fail.
            string text = Path.Combine(Path.GetTempPath(), "cyrato-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllText(text, "this is no image");
            try
            {
                // A path that does not exist and a file that is no image give different codes, and
                // neither gives an image.
                AssertLoaded(MiplReaderErrorCode.IR_FILE_NOT_EXIST, _reader.OpenImage(text + ".missing", 103).GetData());
                AssertLoaded(MiplReaderErrorCode.IR_NOT_SUPPORTED_FORMAT, _reader.OpenImage(text, 104).GetData());
            }
            finally
            {
                File.Delete(text);
            }
        }

        [Fact]
        public void ACancelledLoadAnswersFalseOnceAndCancelsGiveTheReader()
        {
            // CancelLoad returns the reader. The next load with id 105 answers IR_FALSE, and a
            // second load with the same id succeeds, so a cancel is used up by one load.
            Assert.Same(_reader, _reader.CancelLoad(105).GetData());
            AssertLoaded(MiplReaderErrorCode.IR_FALSE, _reader.OpenImage(_png, 105).GetData());
            AssertLoaded(MiplReaderErrorCode.IR_OK, _reader.OpenImage(_png, 105).GetData());

            // Nothing is loading, so cancelling every task leaves later loads alone.
            Assert.Same(_reader, _reader.CancelAllTasks().GetData());
            AssertLoaded(MiplReaderErrorCode.IR_OK, _reader.OpenImage(_png, 106).GetData());
        }

        [Fact]
        public void ImageDataIsFittedInsideTheRequestOrWhole()
        {
            using (IMiplImage image = TestImages.Open(_png, 107))
            {
                IMiplImageData fitted = image.GetImageData(new IntSize(20, 20));
                // The request keeps the asked-for 20 x 20, while the data itself is 20 x 15.
                Assert.Equal(new uint[] { 20, 20 }, new[] { fitted.RequestedImageWidth(), fitted.RequestedImageHeight() });
                Assert.Equal(new[] { 20, 15 }, new[] { fitted.GetWidth(), fitted.GetHeight() });
                Assert.Equal(new uint[] { 20, 15 }, new[] { fitted.VisualWidth(), fitted.VisualHeight() });
                // RGB32F stores three 4-byte floats per pixel: 20 x 15 x 12 = 3600 bytes.
                Assert.Equal(20u * 15u * 12u, fitted.GetBytesCount());
                Assert.Equal(MiplGLTextureFormat.RGB32F, fitted.GetDataFormat());

                // An empty size asks for the whole image: 40 x 30 x 12 = 14400 bytes.
                IMiplImageData whole = image.GetImageData(new IntSize());
                Assert.Equal(new uint[] { 40, 30 }, new[] { whole.VisualWidth(), whole.VisualHeight() });
                Assert.Equal(40u * 30u * 12u, whole.GetBytesCount());
            }
        }

        [Fact]
        public void AnImageUploadsAsATextureDirectlyAndThroughABuffer()
        {
            ICommonImageInfo info = MiplGLRenderer.CreatedNewImageInfo(_png, "sRGB");
            Assert.Equal(new uint[] { 40, 30 }, new[] { info.VisualWidth(), info.VisualHeight() });
            Assert.Equal(40u * 30u * 12u, info.GetBytesCount());

            uint texture = MiplGLRenderer.CreateTexture(info, MiplGLTextureFilter.Linear, MiplGLTextureFilter.Nearest);
            // The whole image goes into the texture at offset 0, 0.
            MiplGLRenderer.UpdateTexture(texture, info, 0, 0);
            MiplGLRenderer.SetTextureFilter(texture, MiplGLTextureFilter.Nearest, MiplGLTextureFilter.Linear);

            uint dynamic = MiplGLRenderer.CreateDynamicTexture(40, 30, MiplGLTextureFormat.RGB32F, MiplGLTextureFilter.Linear, MiplGLTextureFilter.Linear);
            // The unpack buffer is sized to exactly the image's bytes.
            uint buffer = MiplGLRenderer.CreatePixelBufferObject(MiplGLPixelBufferObjectType.Unpack, info.GetBytesCount());
            // A texture and a buffer get three different handles.
            Assert.Equal(3, new[] { texture, dynamic, buffer }.Distinct().Count());
            MiplGLRenderer.UpdatePixelBufferObject(buffer, info);
            // Once the buffer is filled, the dynamic texture is uploaded from it, and only then is
            // the buffer deleted.
            MiplGLRenderer.UpdateTexture(dynamic, 40, 30, buffer);
            MiplGLRenderer.DeletePixelBufferObject(buffer);
        }

        [Fact]
        public void TheRendererRefusesWhatDoesNotFitOrIsGone()
        {
            ICommonImageInfo info = MiplGLRenderer.CreatedNewImageInfo(_png, "sRGB");
            uint texture = MiplGLRenderer.CreateTexture(info, MiplGLTextureFilter.Linear, MiplGLTextureFilter.Linear);
            // Large enough that rows past its right edge would wrap, not overrun: only the size check
            // refuses them.
            uint wide = MiplGLRenderer.CreateDynamicTexture(80, 40, MiplGLTextureFormat.RGB32F, MiplGLTextureFilter.Linear, MiplGLTextureFilter.Linear);
            Assert.Throws<ArgumentException>(() => MiplGLRenderer.UpdateTexture(wide, info, 50, 0));
            // Tall enough to take the image's bytes: only the format check refuses it.
            uint mask = MiplGLRenderer.CreateDynamicTexture(40, 90, MiplGLTextureFormat.R32F, MiplGLTextureFilter.Linear, MiplGLTextureFilter.Linear);
            // 40 x 90 R32F floats take 3600 x 4 = 14400 bytes, the same as the RGB image.
            Assert.Throws<ArgumentException>(() => MiplGLRenderer.UpdateTexture(mask, info, 0, 0));

            // 20 x 60 RGB32F also holds 14400 bytes, but a 40-pixel-wide image does not fit in 20
            // columns.
            uint narrow = MiplGLRenderer.CreateDynamicTexture(20, 60, MiplGLTextureFormat.RGB32F, MiplGLTextureFilter.Linear, MiplGLTextureFilter.Linear);
            uint buffer = MiplGLRenderer.CreatePixelBufferObject(MiplGLPixelBufferObjectType.Unpack, info.GetBytesCount());
            MiplGLRenderer.UpdatePixelBufferObject(buffer, info);
            Assert.Throws<ArgumentException>(() => MiplGLRenderer.UpdateTexture(narrow, 40, 30, buffer));
            // One byte short of the image, this buffer can neither be filled with the image nor
            // uploaded as 40 x 30.
            uint shortBuffer = MiplGLRenderer.CreatePixelBufferObject(MiplGLPixelBufferObjectType.Unpack, info.GetBytesCount() - 1);
            Assert.Throws<ArgumentException>(() => MiplGLRenderer.UpdatePixelBufferObject(shortBuffer, info));
            Assert.Throws<ArgumentException>(() => MiplGLRenderer.UpdateTexture(texture, 40, 30, shortBuffer));

            MiplGLRenderer.DeletePixelBufferObject(buffer);
            // A deleted buffer's handle is refused.
            Assert.Throws<ArgumentException>(() => MiplGLRenderer.UpdateTexture(texture, 40, 30, buffer));

            // TearDown drops every texture, so the earlier handle is refused.
            MiplGLRenderer.TearDown();
            Assert.Throws<ArgumentException>(() => MiplGLRenderer.SetTextureFilter(texture, MiplGLTextureFilter.Nearest, MiplGLTextureFilter.Nearest));
        }

        [Fact]
        public void TearingTheEngineDownDropsItsReaderAndTextures()
        {
            uint texture = MiplGLRenderer.CreateDynamicTexture(4, 4, MiplGLTextureFormat.R32F, MiplGLTextureFilter.Linear, MiplGLTextureFilter.Linear);
            // A pending cancel for id 108 would make the next load with that id answer IR_FALSE.
            _reader.CancelLoad(108);

            MiplInit.TearDown();

            // TearDown dropped the pending cancel with the reader's state, so the load succeeds,
            // and the texture made before it is gone.
            AssertLoaded(MiplReaderErrorCode.IR_OK, _reader.OpenImage(_png, 108).GetData());
            Assert.Throws<ArgumentException>(() => MiplGLRenderer.SetTextureFilter(texture, MiplGLTextureFilter.Nearest, MiplGLTextureFilter.Nearest));
        }

        [Fact]
        public void AColourProfileResetsToTheDefaultAndDisposes()
        {
            var profile = new ColorProfileData();
            // A new profile already has file data and uses the default profile.
            Assert.NotNull(profile.FileData);
            Assert.True(profile.IsUseDefaultColorProfile);
            profile.IsUseDefaultColorProfile = false;
            profile.FileDataLength = 5;

            // ResetProfile goes back to the default profile and sets the data length to 0.
            profile.ResetProfile();
            Assert.True(profile.IsUseDefaultColorProfile);
            Assert.Equal(0, profile.FileDataLength);

            // Disposing the profile closes its file data.
            profile.Dispose();
            Assert.True(profile.FileData.IsClosed);
        }
    }
}
