// Stand-in for the DOTween tween engine (a plain stand-in): tweens advance with the frames.
using UnityEngine;

namespace DG.Tweening
{
	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			foreach (Tweener tween in DOTween.tweens.ToArray())
			{
				if (tween.Step(Time.deltaTime)) DOTween.tweens.Remove(tween);
			}
		}
	}
}
