// Stand-in for the tk2d sprite toolkit (a renderer: a plain stand-in). Art is a blank placeholder.
// A sprite is a square of the size the scene gives it, scaled by scale.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public float size = 1;
	public Color color = Color.white;
	public Vector3 scale = new Vector3(1, 1, 1);

	public void SetSprite(string name)
	{
		spriteName = name;
	}

	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(size * scale.x, size * scale.y, 0));
	}
}
