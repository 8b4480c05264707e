using UnityEngine;

/// <summary>
/// Plays the tweens that open and close the dialogs, from a value to another over a duration.
/// </summary>
public class ConvertScreen : MonoBehaviour {

	public static ConvertScreen instance;

	void Awake()
	{
		instance = this;
	}

	public void TweenScale(TweenScale tween, Vector2 from, Vector2 to, float duration)
	{
		tween.from = new Vector3(from.x, from.y, 1f);
		tween.to = new Vector3(to.x, to.y, 1f);
		Play(tween, duration);
	}

	public void TweenAlpha(TweenAlpha tween, float from, float to, float duration)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration);
	}

	public void TweenPosition(TweenPosition tween, Vector2 from, Vector2 to, float duration)
	{
		tween.from = from;
		tween.to = to;
		Play(tween, duration);
	}

	private void Play(UITweener tween, float duration)
	{
		tween.duration = duration;
		tween.ResetToBeginning();
		tween.PlayForward();
	}
}
