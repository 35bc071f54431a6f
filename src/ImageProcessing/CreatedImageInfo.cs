using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CyraTo;

namespace ImageProcessing
{
    /// <summary>
    /// An image's pixels held by the engine as RGB32F, ready to be uploaded as a texture.
    /// </summary>
    public class CreatedImageInfo : ICommonImageInfo
    {
        private readonly ImageDataNativeHandle _imageData;

        /// <summary>
        /// Loads the file's pixels through the engine, at the file's own size.
        /// </summary>
        public unsafe CreatedImageInfo(string fileName, string colorProfile)
        {
            var data = (std.ImageDataSharedPtr*)Module1.@new(16uL);
            char* path;
            char* profile;
            using (new msclr.interop.UnicodeStringMarshaler(&path, fileName))
            using (new msclr.interop.UnicodeStringMarshaler(&profile, colorProfile))
            {
                Module1.ReadImageFile(path, profile, data);
            }
            _imageData = new ImageDataNativeHandle(data);
        }

        /// <summary>
        /// Hands the bitmap's pixels to the engine as RGB32F.
        /// </summary>
        public unsafe CreatedImageInfo(BitmapSource bitmapSource, string colorProfile)
        {
            var converted = new FormatConvertedBitmap(bitmapSource, PixelFormats.Rgb128Float, null, 0.0);
            int width = converted.PixelWidth;
            int height = converted.PixelHeight;
            // Rgb128Float keeps four floats a pixel, the fourth unused; the engine takes three.
            var pixels = new float[width * height * 4];
            converted.CopyPixels(pixels, width * 16, 0);
            var rgb = new float[width * height * 3];
            for (int idx = 0; idx < width * height; ++idx)
            {
                rgb[idx * 3] = pixels[idx * 4];
                rgb[idx * 3 + 1] = pixels[idx * 4 + 1];
                rgb[idx * 3 + 2] = pixels[idx * 4 + 2];
            }

            var data = (std.ImageDataSharedPtr*)Module1.@new(16uL);
            char* profile;
            fixed (float* first = rgb)
            using (new msclr.interop.UnicodeStringMarshaler(&profile, colorProfile))
            {
                Module1.CreateImageData(width, height, first, profile, data);
            }
            _imageData = new ImageDataNativeHandle(data);
        }

        public unsafe uint VisualWidth()
        {
            uint result = (uint)Module1.mipl_ImageData_getWidth(_imageData.op_MemberSelection());
            GC.KeepAlive(this);
            return result;
        }

        public unsafe uint VisualHeight()
        {
            uint result = (uint)Module1.mipl_ImageData_getHeight(_imageData.op_MemberSelection());
            GC.KeepAlive(this);
            return result;
        }

        public unsafe uint GetBytesCount()
        {
            uint result = (uint)Module1.mipl_ImageData_getBytesCount(_imageData.op_MemberSelection());
            GC.KeepAlive(this);
            return result;
        }

        public MiplGLTextureFormat GetDataFormat()
        {
            return MiplGLTextureFormat.RGB32F;
        }

        /// <summary>
        /// The engine's pixels; valid while this object lives.
        /// </summary>
        public unsafe void* getData()
        {
            void* result = Module1.mipl_ImageData_getData(_imageData.op_MemberSelection());
            GC.KeepAlive(this);
            return result;
        }
    }
}
