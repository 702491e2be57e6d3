// Stand-in for the tk2d sprite toolkit (a renderer: a plain stand-in). Art is a blank placeholder.
public class tk2dSpriteAnimationClip
{
	public string name;
}
