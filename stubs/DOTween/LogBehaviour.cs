// Stand-in for the DOTween tween engine (a plain stand-in): tweens advance with the frames.
namespace DG.Tweening
{
	public enum LogBehaviour
	{
		Default,
		Verbose,
		ErrorsOnly
	}
}
