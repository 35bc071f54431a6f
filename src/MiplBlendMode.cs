/*
 * Wraps the engine's blend-mode enum in a struct with named instances, display names and parsing
 * from text. Each static property builds a fresh value, and two values compare equal through ==
 * whenever they carry the same enum value. Implicit conversions let the struct and the enum stand
 * in for each other, and TryParse accepts the display names that ToString produces as well as
 * their forms without spaces.
 */
using System.Runtime.InteropServices;
using Common.ImageProcessing.Primitives;

namespace CyraTo;

public struct MiplBlendMode : IMiplBlendMode
{
    /// <summary>
    /// The single field; it is readonly, so a value never changes once made, and equality and both
    /// conversions go through it.
    /// </summary>
    private readonly Layout.BlendModeType _mode;

    /// <summary>
    /// Private, so outside code gets values from the named properties or from the implicit
    /// conversion from the enum.
    /// </summary>
    private MiplBlendMode(Layout.BlendModeType mode)
    {
        _mode = mode;
    }

    public static MiplBlendMode Normal
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Normal); }
    }

    public static MiplBlendMode Multiply
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Multiply); }
    }

    public static MiplBlendMode ColorBurn
    {
        get { return new MiplBlendMode(Layout.BlendModeType.ColorBurn); }
    }

    public static MiplBlendMode Screen
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Screen); }
    }

    public static MiplBlendMode Overlay
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Overlay); }
    }

    public static MiplBlendMode SoftLight
    {
        get { return new MiplBlendMode(Layout.BlendModeType.SoftLight); }
    }

    public static MiplBlendMode Darken
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Darken); }
    }

    public static MiplBlendMode HardLight
    {
        get { return new MiplBlendMode(Layout.BlendModeType.HardLight); }
    }

    public static MiplBlendMode Lighten
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Lighten); }
    }

    public static MiplBlendMode Difference
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Difference); }
    }

    public static MiplBlendMode Subtract
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Subtract); }
    }

    public static MiplBlendMode Luminosity
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Luminosity); }
    }

    public static MiplBlendMode Hue
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Hue); }
    }

    public static MiplBlendMode Color
    {
        get { return new MiplBlendMode(Layout.BlendModeType.Color); }
    }

    /// <summary>
    /// Two-word modes get a space, e.g. ColorBurn becomes "Color Burn"; TryParse reads those
    /// strings back.
    /// </summary>
    public override string ToString()
    {
        switch (_mode)
        {
            case Layout.BlendModeType.Normal:
                return "Normal";
            case Layout.BlendModeType.Multiply:
                return "Multiply";
            case Layout.BlendModeType.ColorBurn:
                return "Color Burn";
            case Layout.BlendModeType.Screen:
                return "Screen";
            case Layout.BlendModeType.Overlay:
                return "Overlay";
            case Layout.BlendModeType.SoftLight:
                return "Soft Light";
            case Layout.BlendModeType.Darken:
                return "Darken";
            case Layout.BlendModeType.HardLight:
                return "Hard Light";
            case Layout.BlendModeType.Lighten:
                return "Lighten";
            case Layout.BlendModeType.Difference:
                return "Difference";
            case Layout.BlendModeType.Subtract:
                return "Subtract";
            case Layout.BlendModeType.Luminosity:
                return "Luminosity";
            case Layout.BlendModeType.Hue:
                return "Hue";
            case Layout.BlendModeType.Color:
                return "Color";
            default:
                // Reached by an enum value that no case names, such as one made by casting an
                // arbitrary integer, which gets an empty name rather than an exception.
                return string.Empty;
        }
    }

    /// <summary>
    /// Matching is case-insensitive because the input is lowered first: "Soft Light", "softlight"
    /// and "SOFTLIGHT" all give SoftLight. A null input throws a NullReferenceException at ToLower.
    /// </summary>
    public static MiplBlendMode? TryParse(string value)
    {
        string lowered = value.ToLower();
        if (lowered.Equals("normal"))
        {
            return Normal;
        }
        if (lowered.Equals("multiply"))
        {
            return Multiply;
        }
        if (lowered.Equals("colorburn") || lowered.Equals("color burn"))
        {
            return ColorBurn;
        }
        if (lowered.Equals("screen"))
        {
            return Screen;
        }
        if (lowered.Equals("overlay"))
        {
            return Overlay;
        }
        if (lowered.Equals("softlight") || lowered.Equals("soft light"))
        {
            return SoftLight;
        }
        if (lowered.Equals("darken"))
        {
            return Darken;
        }
        if (lowered.Equals("hardlight") || lowered.Equals("hard light"))
        {
            return HardLight;
        }
        if (lowered.Equals("lighten"))
        {
            return Lighten;
        }
        if (lowered.Equals("difference"))
        {
            return Difference;
        }
        if (lowered.Equals("subtract"))
        {
            return Subtract;
        }
        if (lowered.Equals("luminosity"))
        {
            return Luminosity;
        }
        if (lowered.Equals("hue"))
        {
            return Hue;
        }
        if (lowered.Equals("color"))
        {
            return Color;
        }
        // Any other text, including an empty string or a name with surrounding spaces, yields null
        // rather than a default mode.
        return null;
    }

    /// <summary>
    /// Lets an enum value be passed wherever a MiplBlendMode is expected, with no check that it is
    /// one of the named modes.
    /// </summary>
    public static implicit operator MiplBlendMode(Layout.BlendModeType mode)
    {
        return new MiplBlendMode(mode);
    }

    public static implicit operator Layout.BlendModeType(MiplBlendMode mode)
    {
        return mode._mode;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator !=(MiplBlendMode first, MiplBlendMode second)
    {
        // Compares only the wrapped enum, so Normal != Normal is false even for separately built
        // instances.
        return first._mode != second._mode;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public static bool operator ==(MiplBlendMode first, MiplBlendMode second)
    {
        return first._mode == second._mode;
    }
}
