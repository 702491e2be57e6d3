// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine): it prints what it plays.
namespace UnityEngine
{
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play()
		{
			Debug.Log("[sound] play " + clip.name + (loop ? " (loop)" : ""));
		}

		public void Pause()
		{
			Debug.Log("[sound] pause " + clip.name);
		}

		public void Stop()
		{
			Debug.Log("[sound] stop " + clip.name);
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Debug.Log("[sound] " + oneShot.name);
		}
	}
}
