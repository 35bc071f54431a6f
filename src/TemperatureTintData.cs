/*
 * Holds a temperature and a tint as plain public floats.
 */
using Common.ImageProcessing.Primitives;

namespace CyraTo;

public class TemperatureTintData
{
    public float Temperature;

    public float Tint;
}
