// Stand-in for the DOTween tween engine (a plain stand-in): tweens advance with the frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public static class DOTween
	{
		internal static List<Tweener> tweens = new List<Tweener>();

		/// <summary>
		/// The three settings are ignored in this stub, unlike DOTween, which applies them.
		/// </summary>
		public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour)
		{
			tweens.Clear();
			new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
		}

		public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration)
		{
			Color from = getter();
			return Add(new Tweener(duration, t => setter(new Color(from.r + (endValue.r - from.r) * t, from.g + (endValue.g - from.g) * t,
				from.b + (endValue.b - from.b) * t, from.a + (endValue.a - from.a) * t))));
		}

		internal static Tweener Add(Tweener tween)
		{
			tweens.Add(tween);
			return tween;
		}
	}
}
