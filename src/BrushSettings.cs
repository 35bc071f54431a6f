/*
 * Plain field holders for brush, mask, radial gradient and linear gradient settings; the gradients
 * place their centre with a WPF Point and give rotation in radians.
 */
using System.Windows;

namespace CyraTo;

public class BrushSettingWrapper
{
	public float Radius;
	public float Opacity;
	public float Softness;
}

public class MaskSettingWrapper
{
	public float Density;
	public float Feather;
}

public class RadialGradientSettingWrapper
{
	public Point CenterPoint;
	public float RotationRadians;
	public float InnerRadius;
	public float OuterRadius;
	public float AxesAspectRatio;
	public bool DoInvert;
}

public class LinearGradientSettingWrapper
{
	public Point CenterPoint;
	public float RotationRadians;
	public float BlendDistance;
	public bool DoSubtract;
}
