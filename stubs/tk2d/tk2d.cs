// Stand-in for the 2D Toolkit sprite library: sprites hold the name and colour they are given,
// clipped sprites their clip rectangle, animators the clip they play.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	public string spriteName;
	public Color color = Color.white;
	public void SetSprite(string name) { spriteName = name; }
}

public class tk2dClippedSprite : MonoBehaviour
{
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public string clip;
	public void Play(string name) { clip = name; }
}
