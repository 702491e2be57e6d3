// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine).
namespace UnityEngine
{
	public static class AudioListener
	{
		static float listenerVolume = 1;

		public static float volume
		{
			get { return listenerVolume; }
			set
			{
				listenerVolume = value;
				Debug.Log("[sound] volume " + value);
			}
		}
	}
}
