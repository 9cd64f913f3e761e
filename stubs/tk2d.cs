// Stand-in for the 2D Toolkit plug-in (tk2d): sprites that keep their sprite name, colour and scale,
// a clipped sprite's clip rectangle, text meshes whose text shows once committed, buttons that a tap
// reaches (Engine.Tap sends the button's message to its target), and a sprite animator that reports
// when its clip has played. Nothing is drawn.
using System;
using UnityEngine;

public class tk2dSprite : Behaviour
{
	public string spriteName;
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = Vector3.one;
	public void SetSprite(string name) => spriteName = name;
}

public class tk2dClippedSprite : Behaviour
{
	public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : Behaviour
{
	public string text = "";
	/// <summary>The text on screen: what the last Commit took.</summary>
	public string shown = "";
	public Color color = new Color(1, 1, 1, 1);
	public Vector3 scale = Vector3.one;
	public void Commit() => shown = text;
}

/// <summary>A button: a tap sends message to target's scripts, with this item when the method takes one.</summary>
public class tk2dUIItem : Behaviour
{
	public GameObject target;
	public string message;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public float duration;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public tk2dSpriteAnimationClip clip;
	public event Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	float time;

	void Update()
	{
		if (time > clip.duration) return;
		time += Time.deltaTime;
		if (time > clip.duration) AnimationCompleted?.Invoke(this, clip);
	}
}
