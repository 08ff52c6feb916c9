// Stand-in for NGUI's tweens and event delegates. While enabled, after its delay, a tween's value is
// from + (to - from) * curve(t / duration); at the end the value is set exactly, the tween disables
// itself and calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;
	EventDelegate(Callback callback) { this.callback = callback; }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		var d = new EventDelegate(callback);
		list.Add(d);
		return d;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float factor, waited;
	int direction = 1;

	public void PlayForward() => Play(1);
	public void PlayReverse() => Play(-1);

	void Play(int dir)
	{
		direction = dir;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, with the delay to wait again.</summary>
	public void ResetToBeginning()
	{
		waited = 0f;
		factor = direction > 0 ? 0f : 1f;
		Sample(factor);
	}

	void Update()
	{
		if (waited < delay)
		{
			waited += Time.deltaTime;
			return;
		}
		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;
		if (factor > 0f && factor < 1f)
		{
			Sample(factor);
			return;
		}
		factor = factor >= 1f ? 1f : 0f;
		waited = 0f;
		Sample(factor);
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	void Sample(float f) => OnUpdate(animationCurve == null ? f : animationCurve.Evaluate(f));

	protected abstract void OnUpdate(float value);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void OnUpdate(float v) => transform.localPosition = from + (to - from) * v;
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;
	protected override void OnUpdate(float v) => transform.localScale = from + (to - from) * v;
}

public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;
	protected override void OnUpdate(float v) => GetComponent<UIWidget>().alpha = from + (to - from) * v;
}
