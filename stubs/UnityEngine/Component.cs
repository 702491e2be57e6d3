// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine).
namespace UnityEngine
{
	/// <summary>
	/// Components reach their transform and other components through gameObject, and a clone made
	/// by MemberwiseClone comes back with awoken and started reset to false.
	/// </summary>
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public AudioSource audio
		{
			get { return GetComponent<AudioSource>(); }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName)
		{
			gameObject.SendMessage(methodName);
		}

		internal new object MemberwiseClone()
		{
			object clone = base.MemberwiseClone();
			if (clone is MonoBehaviour b) b.awoken = b.started = false;
			return clone;
		}
	}
}
