/*
 * Option enums for the Jupiter sky: curve or gradient input, which layer a detail overlay follows,
 * fog color syncing and render pipeline type.
 */
using UnityEngine;

namespace Pinwheel.Jupiter
{
	public enum JCurveOrGradient
	{
		Curve,
		Gradient
	}
	public enum JDetailOverlayLayer
	{
		AfterSky,
		AfterStars,
		AfterSun,
		AfterMoon,
		AfterHorizonCloud,
		AfterOverheadCloud
	}
	public enum JFogSyncOption
	{
		DontSync,
		SkyColor,
		HorizonColor,
		GroundColor,
		CustomColor
	}
	public enum JRenderPipelineType
	{
		Builtin,
		Lightweight,
		Universal
	}
}
