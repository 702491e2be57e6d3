// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine).
namespace UnityEngine
{
	public class Collider2D : Component
	{
	}
}
