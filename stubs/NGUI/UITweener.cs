// Stand-in of NGUI's tweens (UITweener, TweenScale, TweenAlpha, TweenPosition): each moves one property of its
// object from `from` to `to` over `duration` seconds of real time, so a tween also runs while the game is paused.
using UnityEngine;
using UnityEngine.UI;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float factor = 1f;

	public void ResetToBeginning()
	{
		factor = 0f;
		Apply(0f);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	void Update()
	{
		if (factor >= 1f) return;
		factor = duration > 0f ? Mathf.Clamp01(factor + Time.unscaledDeltaTime / duration) : 1f;
		Apply(factor);
	}

	protected abstract void Apply(float t);
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

/// <summary>Fades the Image, Text or SpriteRenderer of its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Apply(float t)
	{
		float alpha = from + (to - from) * t;
		Graphic graphic = GetComponent<Graphic>();
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		if (graphic) graphic.color = new Color(graphic.color.r, graphic.color.g, graphic.color.b, alpha);
		if (sprite) sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alpha);
	}
}
