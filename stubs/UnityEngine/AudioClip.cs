// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine): a clip is a blank placeholder.
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}
}
