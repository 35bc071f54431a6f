/*
 * Maps a rotation angle in radians into an oriented image's frame. It negates the angle for some
 * orientations and subtracts π/2, π or 3π/2 for all except the two top ones.
 */
using System;

namespace CyraTo;

public class MiplFlipRotateHelper
{
	public static float GetFlipRotateAngle(float angle, ImageOrientationEnum imageOrientation)
	{
		// Example: angle 0.5 with BottomRightSide gives -0.5 - π ≈ -3.64; an unlisted orientation
		// returns the angle unchanged.
		return imageOrientation switch
		{
			ImageOrientationEnum.TopLeftSide => angle, 
			ImageOrientationEnum.TopRightSide => 0f - angle, 
			ImageOrientationEnum.BottomLeftSide => angle - (float)Math.PI, 
			ImageOrientationEnum.BottomRightSide => 0f - angle - (float)Math.PI, 
			ImageOrientationEnum.LeftSideTop => 0f - angle - (float)(Math.PI * 1.5), 
			ImageOrientationEnum.LeftSideBottom => angle - (float)Math.PI / 2f, 
			ImageOrientationEnum.RightSideTop => 0f - angle - (float)Math.PI / 2f, 
			ImageOrientationEnum.RightSideBottom => angle - (float)(Math.PI * 1.5), 
			_ => angle, 
		};
	}
}
