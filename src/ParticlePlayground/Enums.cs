/*
 * More ParticlePlayground option enums with implicit values, so first members such as None,
 * SourceTransform and Scrambled are the zero defaults.
 */
namespace ParticlePlayground
{
	public enum TURBULENCETYPE {None,Simplex,Perlin}
	public enum OVERFLOWMODEC {SourceTransform,World,SourcePoint};
	public enum TARGETSORTINGC {Scrambled,Linear,Reversed}
	public enum NEARESTNEIGHBORORIGINMETHOD {SourcePoint,Vector3,Transform}
	public enum SPLINETARGETMETHOD {SplineTime,ParticleTime}
	public enum ScaleMethod {Local,Lossy}
	public enum MATHMANIPULATORTYPE {Sin,Cos,Lerp,Add,Subtract}
	public enum MATHMANIPULATORPROPERTY {Size,Rotation,Velocity,Position}
	public enum MATHMANIPULATORCLAMP {None,ClampInValue,ClampOutValue}
}
