// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine): every circle is a trigger.
namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}
}
