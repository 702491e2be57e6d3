// Stand-in for the DOTween tween engine (a plain stand-in): tweens advance with the frames.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			float from = target.localPosition.y;
			return DOTween.Add(new Tweener(duration, t => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * t, target.localPosition.z)));
		}
	}
}
