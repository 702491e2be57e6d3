// Stand-in for the tk2d sprite toolkit (a renderer: a plain stand-in). Art is a blank placeholder.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}
