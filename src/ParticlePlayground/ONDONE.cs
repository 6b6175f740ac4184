/*
 * A two-choice enum whose zero default is Inactivate rather than Destroy.
 */
namespace ParticlePlayground
{
	public enum ONDONE {Inactivate,Destroy}
}
