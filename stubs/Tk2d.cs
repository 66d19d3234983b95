// Stand-in for 2D Toolkit: sprites, text meshes, progress bars and a sprite animator whose clips
// last a fixed stand-in length.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName = "";
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
}

public class tk2dUIProgressBar : MonoBehaviour
{
	public float Value = 1f;
}

public class tk2dSpriteAnimationClip
{
	internal string name;
}

/// <summary>A clip plays for ClipLength seconds of scaled time, then AnimationCompleted is called once; playing the clip
/// that is already playing lets it go on.</summary>
public class tk2dSpriteAnimator : MonoBehaviour
{
	const float ClipLength = 0.5f;
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	tk2dSpriteAnimationClip CurrentClip;
	float playedFor;

	public void Play(string name)
	{
		if (CurrentClip != null && CurrentClip.name == name) return;
		CurrentClip = new tk2dSpriteAnimationClip { name = name };
		playedFor = 0f;
	}

	public void Stop() { CurrentClip = null; }

	void Update()
	{
		if (CurrentClip == null) return;
		playedFor += Time.deltaTime;
		if (playedFor < ClipLength) return;
		tk2dSpriteAnimationClip clip = CurrentClip;
		CurrentClip = null;
		if (AnimationCompleted != null) AnimationCompleted(this, clip);
	}
}
