// Stand-in for the tk2d sprite toolkit (a renderer: a plain stand-in). Art is a blank placeholder.
// Each clip lasts CLIP_TIME seconds; AnimationCompleted is called when a played clip ends.
using System;
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
	public const float CLIP_TIME = 0.5f;

	public string defaultClipName = "Default";
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public tk2dSpriteAnimationClip CurrentClip;
	public bool Playing;
	bool paused;
	float clipTime;

	public tk2dSprite Sprite
	{
		get { return GetComponent<tk2dSprite>(); }
	}

	public void Play()
	{
		PlayFrom(defaultClipName, 0);
	}

	public void PlayFrom(float clipStartTime)
	{
		PlayFrom(defaultClipName, clipStartTime);
	}

	public void PlayFrom(string name, float clipStartTime)
	{
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		clipTime = clipStartTime;
		Playing = true;
		paused = false;
	}

	public void Stop()
	{
		Playing = false;
	}

	public void Pause()
	{
		paused = true;
	}

	public void Resume()
	{
		paused = false;
	}

	void Update()
	{
		if (!Playing || paused) return;
		clipTime += Time.deltaTime;
		if (clipTime < CLIP_TIME) return;
		Playing = false;
		if (AnimationCompleted != null) AnimationCompleted(this, CurrentClip);
	}
}
