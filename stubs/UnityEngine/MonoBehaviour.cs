// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine): the engine calls Awake, Start
// and Update and the other messages by name (see Engine).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal bool awoken, started;

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.StartCoroutine(this, routine);
		}
	}
}
