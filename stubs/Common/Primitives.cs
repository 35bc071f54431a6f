// Stand-in for the photo editor's shared contracts, which can't be had here: the primitive values
// of Common.ImageProcessing.Primitives that the library takes and gives back.
namespace Common.ImageProcessing.Primitives
{
    public struct IntSize
    {
        public IntSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; }

        public int Height { get; }
    }

    public struct IntRect
    {
        public IntRect(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public int X { get; }

        public int Y { get; }

        public int Width { get; }

        public int Height { get; }
    }

    public struct IntPoint
    {
        public IntPoint(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }

        public int Y { get; }
    }

    /// <summary>
    /// A position in image pixels, between pixel centres too.
    /// </summary>
    public struct Offset
    {
        public Offset(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }

    /// <summary>
    /// A colour with channels from 0 to 1.
    /// </summary>
    public struct Color
    {
        public Color(float r, float g, float b)
        {
            R = r;
            G = g;
            B = b;
        }

        public float R { get; }

        public float G { get; }

        public float B { get; }
    }

    /// <summary>
    /// A layer's blend mode as the editor sees it.
    /// </summary>
    public interface IMiplBlendMode
    {
    }

    public enum BrushModesEnum
    {
        Pixels,
        Medium,
        Rough,
        Big
    }

    public enum ImageMappingModes
    {
    }

    public enum RotationCenterEnum
    {
    }

    public enum ImageProcessingExceptionType
    {
    }

    /// <summary>
    /// One side of a detected crop.
    /// </summary>
    public struct EDGE
    {
    }

    public static class Adjustments
    {
    }

    public static class Auto
    {
    }
}
