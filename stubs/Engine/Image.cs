// Stand-in for the native engine's image reader, images and image data: files are decoded with
// System.Drawing into RGB32F pixels (three floats a pixel, from 0 to 1).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Pixels as RGB32F, row by row.
    /// </summary>
    internal class EngineImageData
    {
        internal int Width;
        internal int Height;
        internal float[] Pixels;
        private GCHandle _pinned;

        internal EngineImageData(int width, int height, float[] pixels)
        {
            Width = width;
            Height = height;
            Pixels = pixels;
        }

        ~EngineImageData()
        {
            if (_pinned.IsAllocated)
            {
                _pinned.Free();
            }
        }

        /// <summary>
        /// The pixels, pinned for as long as this object lives.
        /// </summary>
        internal unsafe void* Data()
        {
            if (!_pinned.IsAllocated)
            {
                _pinned = GCHandle.Alloc(Pixels, GCHandleType.Pinned);
            }
            return (void*)_pinned.AddrOfPinnedObject();
        }

        /// <summary>
        /// These pixels fitted inside the size, aspect kept; an empty size, or one that would
        /// enlarge them, keeps them as they are. Each pixel takes its nearest source pixel.
        /// </summary>
        internal EngineImageData FitInside(int width, int height)
        {
            if (width <= 0 || height <= 0)
            {
                return this;
            }
            double scale = Math.Min(1.0, Math.Min((double)width / Width, (double)height / Height));
            int fittedWidth = Math.Max(1, (int)Math.Round(Width * scale));
            int fittedHeight = Math.Max(1, (int)Math.Round(Height * scale));
            var pixels = new float[fittedWidth * fittedHeight * 3];
            for (int y = 0; y < fittedHeight; y++)
            {
                int sourceY = Math.Min(Height - 1, (int)(y / scale));
                for (int x = 0; x < fittedWidth; x++)
                {
                    int sourceX = Math.Min(Width - 1, (int)(x / scale));
                    Array.Copy(Pixels, (sourceY * Width + sourceX) * 3, pixels, (y * fittedWidth + x) * 3, 3);
                }
            }
            return new EngineImageData(fittedWidth, fittedHeight, pixels);
        }

        /// <summary>
        /// Decodes a PNG, JPEG, BMP or any other file System.Drawing reads.
        /// </summary>
        internal static EngineImageData Decode(string fileName)
        {
            using (var bitmap = new Bitmap(fileName))
            {
                var rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
                BitmapData locked = bitmap.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                var row = new byte[locked.Stride];
                var pixels = new float[bitmap.Width * bitmap.Height * 3];
                for (int y = 0; y < bitmap.Height; y++)
                {
                    Marshal.Copy(locked.Scan0 + y * locked.Stride, row, 0, row.Length);
                    for (int x = 0; x < bitmap.Width; x++)
                    {
                        // Format24bppRgb keeps blue, green, red.
                        int pixel = (y * bitmap.Width + x) * 3;
                        pixels[pixel] = row[x * 3 + 2] / 255f;
                        pixels[pixel + 1] = row[x * 3 + 1] / 255f;
                        pixels[pixel + 2] = row[x * 3] / 255f;
                    }
                }
                bitmap.UnlockBits(locked);
                return new EngineImageData(bitmap.Width, bitmap.Height, pixels);
            }
        }
    }

    /// <summary>
    /// An opened image: its pixels at the size it was opened at, and its file.
    /// </summary>
    internal class EngineImage
    {
        internal EngineImageData Data;
        internal string FileName;
        internal Layout.ImageLoadState LoadState;
    }

    /// <summary>
    /// The engine's one image reader. Loads run at once, so a load can only be cancelled before it
    /// starts, by its id. Callers on several threads share it under one lock.
    /// </summary>
    internal class EngineImageReader
    {
        internal readonly HashSet<int> Cancelled = new HashSet<int>();
        internal readonly HashSet<int> Running = new HashSet<int>();
    }

    private static unsafe void* _imageReader;

    private static readonly object _imageReaderLock = new object();

    internal static unsafe Layout.ImageReader* GetImageReader()
    {
        lock (_imageReaderLock)
        {
            if (_imageReader == null)
            {
                _imageReader = EnginePointer(new EngineImageReader());
            }
            return (Layout.ImageReader*)_imageReader;
        }
    }

    /// <summary>
    /// Drops the image reader, and with it the loads it was told to cancel.
    /// </summary>
    internal static unsafe void TearDownImageReader()
    {
        lock (_imageReaderLock)
        {
            if (_imageReader != null)
            {
                GCHandle.FromIntPtr((IntPtr)_imageReader).Free();
                _imageReader = null;
            }
        }
    }

    internal static unsafe void CancelImageLoad(Layout.ImageReader* _Reader, int _Id)
    {
        lock (_imageReaderLock)
        {
            EngineObject<EngineImageReader>(_Reader).Cancelled.Add(_Id);
        }
    }

    internal static unsafe void CancelAllImageLoads(Layout.ImageReader* _Reader)
    {
        lock (_imageReaderLock)
        {
            var reader = EngineObject<EngineImageReader>(_Reader);
            reader.Cancelled.UnionWith(reader.Running);
        }
    }

    /// <summary>
    /// Opens the file into the image holder, fitted inside the size unless the size is empty. The
    /// holder stays empty unless the answer is IR_OK.
    /// </summary>
    internal static unsafe Layout.ImageReaderErrorCode OpenImage(Layout.ImageReader* _Reader, std.ImageSharedPtr* _Image, char* _FileName, Layout.SizeInt* _Size, int _Flags, int _Id, char* _Profile)
    {
        var reader = EngineObject<EngineImageReader>(_Reader);
        EngineHold(_Image, null);
        string fileName = EngineString(_FileName);
        lock (_imageReaderLock)
        {
            if (reader.Cancelled.Remove(_Id))
            {
                return Layout.ImageReaderErrorCode.IR_FALSE;
            }
            if (!File.Exists(fileName))
            {
                return Layout.ImageReaderErrorCode.IR_FILE_NOT_EXIST;
            }
            reader.Running.Add(_Id);
        }
        try
        {
            EngineImageData data = EngineImageData.Decode(fileName).FitInside(*(int*)_Size, *((int*)_Size + 1));
            EngineHold(_Image, new EngineImage { Data = data, FileName = fileName, LoadState = Layout.ImageLoadState.LOADED });
            return Layout.ImageReaderErrorCode.IR_OK;
        }
        catch (ArgumentException)
        {
            // System.Drawing refuses a file that holds no image it can read.
            return Layout.ImageReaderErrorCode.IR_NOT_SUPPORTED_FORMAT;
        }
        finally
        {
            lock (_imageReaderLock)
            {
                reader.Running.Remove(_Id);
            }
        }
    }

    internal static unsafe void DeleteImage(std.ImageSharedPtr* _Image, uint _Flags)
    {
        EngineRelease(_Image, _Flags);
    }

    internal static unsafe Layout.ImageLoadState mipl_Image_getLoadState(Layout.BaseImage* _Image)
    {
        return EngineObject<EngineImage>(_Image).LoadState;
    }

    internal static unsafe int mipl_BaseImage_getWidth(Layout.BaseImage* _Image)
    {
        return EngineObject<EngineImage>(_Image).Data.Width;
    }

    internal static unsafe int mipl_BaseImage_getHeight(Layout.BaseImage* _Image)
    {
        return EngineObject<EngineImage>(_Image).Data.Height;
    }

    /// <summary>
    /// The image's pixels fitted inside the size, into the data holder.
    /// </summary>
    internal static unsafe void mipl_Image_getImageData(Layout.Image* _Image, Layout.SizeInt* _Size, std.ImageDataSharedPtr* _Data)
    {
        EngineHold(_Data, EngineObject<EngineImage>(_Image).Data.FitInside(*(int*)_Size, *((int*)_Size + 1)));
    }

    /// <summary>
    /// The file's pixels at its own size, into the data holder; the profile is kept by the caller.
    /// </summary>
    internal static unsafe void ReadImageFile(char* _FileName, char* _Profile, std.ImageDataSharedPtr* _Data)
    {
        EngineHold(_Data, EngineImageData.Decode(EngineString(_FileName)));
    }

    internal static unsafe void CreateImageData(int _Width, int _Height, float* _Pixels, char* _Profile, std.ImageDataSharedPtr* _Data)
    {
        var pixels = new float[_Width * _Height * 3];
        Marshal.Copy((IntPtr)_Pixels, pixels, 0, pixels.Length);
        EngineHold(_Data, new EngineImageData(_Width, _Height, pixels));
    }

    internal static unsafe void DeleteImageData(std.ImageDataSharedPtr* _Data, uint _Flags)
    {
        EngineRelease(_Data, _Flags);
    }

    internal static unsafe int mipl_ImageData_getWidth(Layout.ImageData* _Data)
    {
        return EngineObject<EngineImageData>(_Data).Width;
    }

    internal static unsafe int mipl_ImageData_getHeight(Layout.ImageData* _Data)
    {
        return EngineObject<EngineImageData>(_Data).Height;
    }

    internal static unsafe ulong mipl_ImageData_getBytesCount(Layout.ImageData* _Data)
    {
        return (ulong)EngineObject<EngineImageData>(_Data).Pixels.Length * sizeof(float);
    }

    internal static unsafe void* mipl_ImageData_getData(Layout.ImageData* _Data)
    {
        return EngineObject<EngineImageData>(_Data).Data();
    }
}
