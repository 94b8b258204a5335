// Stand-in for 2D Toolkit (a Unity plug-in, not on NuGet): the sprite, text, camera, scroll area
// and animator members the game's scripts call. No art ships: a sprite only keeps its name and
// colour, and every animation clip plays for one second and ends.
using UnityEngine;

public class tk2dSprite : Component
{
	public string spriteName { get; private set; }
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

	public void SetSprite(string newSpriteName)
	{
		spriteName = newSpriteName;
	}
}

public class tk2dTextMesh : Component
{
	public string text { get; set; } = "";
	public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
}

public class tk2dCamera : Component
{
	public float ZoomFactor { get; set; } = 1f;
}

public class tk2dUIScrollableArea : Component
{
	public GameObject contentContainer;
	public float ContentLength { get; set; }

	// The vertical extent of the content's children.
	public float MeasureContentLength()
	{
		float top = 0f;
		float bottom = 0f;
		foreach (Transform child in contentContainer.transform.children)
		{
			top = System.Math.Max(top, child.localPosition.y);
			bottom = System.Math.Min(bottom, child.localPosition.y);
		}
		return top - bottom;
	}
}

public class tk2dSpriteAnimator : Component
{
	private const float clipLength = 1f;
	private string clipName;
	private float startTime;
	private bool playing;

	public void Play()
	{
		Play(clipName);
	}

	public void Play(string name)
	{
		clipName = name;
		startTime = Time.time;
		playing = true;
	}

	public void Stop()
	{
		playing = false;
	}

	public bool IsPlaying(string name)
	{
		return playing && clipName == name && Time.time - startTime < clipLength;
	}
}
