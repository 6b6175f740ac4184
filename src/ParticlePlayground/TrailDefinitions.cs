/*
 * Trail option enums; TrailColorMode and TrailUvMode share names and values, Lifetime 0 and
 * PointArray 1.
 */
namespace ParticlePlayground
{
	public enum TrackingMethod {ManipulatorId,ParticleId}
	public enum TrailRenderMode {Billboard,Horizontal,Vertical,CustomRenderScale}
	public enum TrailColorMode {Lifetime,PointArray}
	public enum TrailUvMode {Lifetime,PointArray}
}
