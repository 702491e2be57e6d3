// Stand-in for the Unity engine (a plain stand-in, not a rebuilt engine).
namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, size;

		public Bounds(Vector3 center, Vector3 size)
		{
			this.center = center;
			this.size = size;
		}

		public Vector3 max
		{
			get { return new Vector3(center.x + size.x / 2, center.y + size.y / 2, center.z + size.z / 2); }
		}
	}
}
