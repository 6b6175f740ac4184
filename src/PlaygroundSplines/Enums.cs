/*
 * Spline option enums whose unset defaults are Vector3 and Aligned.
 */
namespace PlaygroundSplines
{
	public enum SplineMode {Vector3,Transform}
	public enum BezierControlPointMode {Aligned,Mirrored,Free}
}
