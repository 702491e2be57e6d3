// Stand-in for the DOTween tween engine (a plain stand-in): tweens advance with the frames.
using System;

namespace DG.Tweening
{
	public class Tweener
	{
		readonly float duration;
		readonly Action<float> apply;
		float elapsed;
		Action onComplete;

		internal Tweener(float duration, Action<float> apply)
		{
			this.duration = duration;
			this.apply = apply;
		}

		public Tweener OnComplete(Action action)
		{
			onComplete = action;
			return this;
		}

		internal bool Step(float deltaTime)
		{
			elapsed += deltaTime;
			apply(Math.Min(1, elapsed / duration));
			if (elapsed < duration) return false;
			if (onComplete != null) onComplete();
			return true;
		}
	}
}
