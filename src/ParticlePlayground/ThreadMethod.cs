/*
 * Threading option enums; ThreadMethodLocal puts Inherit at zero, so its NoThreads is 1 while
 * ThreadMethod.NoThreads is 0.
 */
namespace ParticlePlayground
{
	public enum ThreadMethod {NoThreads,OnePerSystem,OneForAll,Automatic}
	public enum ThreadMethodComponent {InsideParticleCalculation,OnePerSystem,OneForAll}
	public enum ThreadMethodLocal {Inherit,NoThreads,OnePerSystem,OneForAll}
	public enum FrameType {Start,Middle,End}
	public enum ThreadPoolMethod {ThreadPool,PlaygroundPool}
}
