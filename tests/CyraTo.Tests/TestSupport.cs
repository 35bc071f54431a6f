using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Common.ImageProcessing.Primitives;
using Xunit;

namespace CyraTo.Tests
{
    /// <summary>
    /// The small result factory a caller hands the library.
    /// </summary>
    internal class ResultFactory : IResultFactory
    {
        public IResult<T> CreateResult<T>()
        {
            return new Result<T>();
        }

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

    /// <summary>
    /// Tests that share or tear down the engine's global state run alone, after the others.
    /// </summary>
    [CollectionDefinition("Engine global state", DisableParallelization = true)]
    public class EngineGlobalState
    {
    }

    internal static class TestImages
    {
        /// <summary>
        /// Writes a PNG of the size in the temp folder: its left half red, its right half blue.
        /// </summary>
        internal static string WritePng(int width, int height)
        {
            string path = Path.Combine(Path.GetTempPath(), "cyrato-" + Guid.NewGuid().ToString("N") + ".png");
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                for (int y = 0; y < height; y++)
                {
                    for (int x = 0; x < width; x++)
                    {
                        bitmap.SetPixel(x, y, x < width / 2 ? System.Drawing.Color.Red : System.Drawing.Color.Blue);
                    }
                }
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>
        /// Opens the file through the library's reader, as the editor does.
        /// </summary>
        internal static IMiplImage Open(string path, long id = 1)
        {
            return new MiplImageReader(new ResultFactory(), null).OpenImage(path, id).GetData().Image;
        }
    }
}
