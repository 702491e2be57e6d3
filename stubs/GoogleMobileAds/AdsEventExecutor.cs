// Stand-in for the Google mobile ads service (an ad service: a plain stand-in). It prints what it shows and loads a blank ad.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdsEventExecutor : MonoBehaviour
	{
		static AdsEventExecutor instance;
		static List<Action> queue = new List<Action>();

		internal static void Post(Action action)
		{
			if (!instance)
			{
				queue.Clear();
				instance = new GameObject("[AdsEventExecutor]").AddComponent<AdsEventExecutor>();
			}
			queue.Add(action);
		}

		void Update()
		{
			Action[] due = queue.ToArray();
			queue.Clear();
			foreach (Action action in due) action();
		}
	}
}
