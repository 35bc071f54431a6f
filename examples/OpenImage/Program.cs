/*
 * Opens the image named by the first argument, prints the load result, and when an image came back
 * prints its size and load state, then the size of pixel data requested either at the given width
 * and height or at the image's own size. The reader hands each value back through the
 * ResultFactory below, so each value is read with GetData. Exit code 2 means a wrong argument
 * count, 1 means no image was loaded, and 0 means success.
 */
using System;
using Common.ImageProcessing.Primitives;
using CyraTo;

namespace OpenImage
{
    /// <summary>
    /// Opens an image through MiplImageReader and prints what the engine loaded.
    /// Usage: OpenImage.exe photo.png [width height]
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // One or three arguments are accepted, so a width given without a height is refused.
            if (args.Length != 1 && args.Length != 3)
            {
                Console.Error.WriteLine("usage: OpenImage.exe IMAGE [WIDTH HEIGHT]");
                return 2;
            }

            using (var reader = new MiplImageReader(new ResultFactory(), null))
            {
                // The 1 is the id argument of OpenImage(fileName, id).
                MiplImageLoadResult loaded = reader.OpenImage(args[0], 1).GetData();
                var code = (Layout.ImageReaderErrorCode)loaded.LoadResult;
                Console.WriteLine("load result: {0} ({1})", code, (int)code);
                if (loaded.Image == null)
                {
                    return 1;
                }

                using (IMiplImage image = loaded.Image)
                {
                    Console.WriteLine("image: {0} x {1}, {2}", image.GetWidth(), image.GetHeight(), image.GetLoadState());
                    // int.Parse throws on a width or height that is not a whole number.
                    var requested = args.Length == 3 ? new IntSize(int.Parse(args[1]), int.Parse(args[2])) : new IntSize(image.GetWidth(), image.GetHeight());
                    using (IMiplImageData data = image.GetImageData(requested))
                    {
                        Console.WriteLine("data requested: {0} x {1}", data.RequestedImageWidth(), data.RequestedImageHeight());
                        Console.WriteLine("data visual: {0} x {1}, {2} bytes", data.VisualWidth(), data.VisualHeight(), data.GetBytesCount());
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// The small result factory a caller hands the library.
        /// </summary>
        private class ResultFactory : IResultFactory
        {
            public IResult<T> CreateResult<T>()
            {
                return new Result<T>();
            }
        }

        /// <summary>
        /// Holds one value; GetData before SetResult gives default(T), and SetResult returns this
        /// so a call can be chained.
        /// </summary>
        private class Result<T> : IResult<T>
        {
            private T _data;

            public T GetData()
            {
                return _data;
            }

            public IResult<T> SetResult(T data)
            {
                _data = data;
                return this;
            }
        }
    }
}
