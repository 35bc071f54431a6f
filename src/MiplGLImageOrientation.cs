/*
 * Carries orientation values for an image: rotation angle, horizontal and vertical flips, zoom and
 * x/y offsets, all fixed by the constructor and read back through getters. Two further flags, for
 * conversion and for masks, start false and are the only values that can change afterwards.
 */
using System.Runtime.InteropServices;

namespace CyraTo;

public class MiplGLImageOrientation
{
    private float _rotation_angle;

    private bool _h_flip;

    private bool _v_flip;

    private float _zoom;

    private float _x_offset;

    private float _y_offset;

    private bool _needConvertion;

    private bool _isMask;

    /// <summary>
    /// The U1 marshaling on each bool parameter and return makes native callers see a one-byte
    /// boolean.
    /// </summary>
    public MiplGLImageOrientation(float angle, [MarshalAs(UnmanagedType.U1)] bool hflip, [MarshalAs(UnmanagedType.U1)] bool vflip, float zoom, float x_offset, float y_offset)
    {
        _rotation_angle = angle;
        _h_flip = hflip;
        _v_flip = vflip;
        _zoom = zoom;
        _x_offset = x_offset;
        _y_offset = y_offset;
        // Both flags begin false whatever the arguments, so callers must set them afterwards when
        // needed.
        _needConvertion = false;
        _isMask = false;
    }

    public float GetRotationAngle()
    {
        return _rotation_angle;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool GetHFlip()
    {
        return _h_flip;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool GetVFlip()
    {
        return _v_flip;
    }

    public float GetZoom()
    {
        return _zoom;
    }

    public float GetXOffset()
    {
        return _x_offset;
    }

    public float GetYOffset()
    {
        return _y_offset;
    }

    public void SetNeedConvertion([MarshalAs(UnmanagedType.U1)] bool tf)
    {
        _needConvertion = tf;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsNeedConvertion()
    {
        return _needConvertion;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool IsMask()
    {
        return _isMask;
    }

    public void SetMask([MarshalAs(UnmanagedType.U1)] bool tf)
    {
        _isMask = tf;
    }
}
