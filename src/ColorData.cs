/*
 * Holds a WPF color given at construction and returns it, along with a float RGB pixel field,
 * through accessor methods; disposing runs an empty hook and suppresses finalization.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Media;

namespace CyraTo;

public class ColorData : IDisposable
{
    private Color _color;

    private PixelRGBFloat _pixel;

    public Color Color()
    {
        return _color;
    }

    public PixelRGBFloat Pixel()
    {
        return _pixel;
    }

    public ColorData(Color color)
    {
        _color = color;
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
    }

    /// <inheritdoc />
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
