/*
 * Transition, lerp and event enums; INDIVIDUALTRANSITIONTYPEC puts Inherit at zero, so its Linear
 * is 1 while TRANSITIONTYPEC.Linear is 0.
 */
namespace ParticlePlayground
{
	public enum TRANSITIONTYPEC {Linear,EaseIn,EaseOut}
	public enum INDIVIDUALTRANSITIONTYPEC {Inherit,Linear,EaseIn,EaseOut}
	public enum LERPTYPEC {PositionColor,Position,Color}
	public enum EVENTTYPEC {Birth,Death,Collision,Time}
	public enum EVENTINHERITANCEC {User,Particle,Source}
	public enum EVENTBROADCASTC {Target,EventListeners,Both}
}
