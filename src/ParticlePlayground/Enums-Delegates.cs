/*
 * Declares ParticlePlayground option sets as enums, plus two callback delegate types. None of
 * these enums sets explicit values, so members count up from zero in declared order. A field left
 * unset takes the first member, for example SOURCEC.State.
 */
namespace ParticlePlayground
{
	public enum SOURCEC {State,Transform,WorldObject,SkinnedWorldObject,Script,Paint,Projection,Spline};
	public enum SOURCEBIRTHMETHOD {BirthPositions,ParticlePositions};
	public enum COLORMETHOD {Lifetime,ParticleArray};
	public enum COLORSOURCEC {Source,LifetimeColor,LifetimeColors};
	public enum VELOCITYBENDINGTYPEC {SourcePosition,ParticleDeltaPosition};
	public enum MANIPULATORTYPEC {None,Attractor,AttractorGravitational,Repellent,Property,Combined,Vortex}
	public enum MANIPULATORPROPERTYTYPEC {None,Color,Velocity,AdditiveVelocity,Size,Target,Death,Attractor,Gravitational,Repellent,LifetimeColor,Vortex,MeshTarget,SkinnedMeshTarget,Turbulence,StateTarget,SplineTarget,Math};
	public enum MANIPULATORPROPERTYTRANSITIONC {None,Lerp,Linear};
	public enum MASKSORTINGC {Linear,Reversed,Scrambled};
	public enum MANIPULATORSHAPEC {Sphere,Box,Infinite};
	public enum SORTINGC {Scrambled,ScrambledLinear,Burst,Linear,Reversed,NearestNeighbor,NearestNeighborReversed,Custom}; 
	public enum PIXELMODEC {Bilinear,Pixel32};
	public enum PLAYGROUNDORIGINC {TopLeft,TopCenter,TopRight,MiddleLeft,MiddleCenter,MiddleRight,BottomLeft,BottomCenter,BottomRight} 
	public enum COLLISIONTYPEC {Physics3D,Physics2D}
	public enum BRUSHDETAILC {Perfect,High,Medium,Low}

    /// <summary>
    /// Each callback takes one particle or follower object and returns nothing, so several handlers
    /// can be combined into one multicast delegate with no result to collect.
    /// </summary>
    public delegate void OnPlaygroundParticle(PlaygroundEventParticle particle);
    public delegate void OnPlaygroundFollower(PlaygroundFollower follower);
}
