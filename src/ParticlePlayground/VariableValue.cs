/*
 * Value-choice enums whose unset defaults are Constant and Rectangular.
 */
namespace ParticlePlayground
{
	public enum VALUEMETHOD {Constant,RandomBetweenTwoValues};
	public enum MINMAXVECTOR3METHOD {Rectangular,RectangularLinear,Spherical,SphericalLinear}
}
