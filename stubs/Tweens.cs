// Stand-in for NGUI's tweens: Begin moves a value from where it is to the target over the
// given game time, eased by method.
using UnityEngine;

/// <summary>
/// Begin records the start through OnBegin; each Update eases the elapsed fraction into OnUpdate
/// until the tween disables itself.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public Method method = Method.Linear;
	public float duration = 1f;

	float m_Elapsed;

	/// <summary>
	/// The tween of type T on go, added when there is none, set on its way to the target that
	/// setTarget gives it.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration, System.Action<T> setTarget) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		setTarget(tween);
		tween.duration = duration;
		tween.m_Elapsed = 0f;
		tween.method = Method.Linear;
		tween.OnBegin();
		tween.enabled = true;
		if (duration <= 0f)
		{
			tween.Sample(1f);
			tween.enabled = false;
		}
		return tween;
	}

	void Update()
	{
		// Scaled game time and one play only, unlike NGUI, which by default ignores the time scale
		// and also loops or ping-pongs.
		m_Elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(m_Elapsed / duration);
		Sample(t);
		if (t >= 1f)
			enabled = false;
	}

	void Sample(float t)
	{
		switch (method)
		{
			case Method.EaseIn:
				t = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - t));
				break;
			case Method.EaseOut:
				t = Mathf.Sin(0.5f * Mathf.PI * t);
				break;
			case Method.EaseInOut:
				t = t - Mathf.Sin(t * 2f * Mathf.PI) / (2f * Mathf.PI);
				break;
		}
		OnUpdate(t);
	}

	protected abstract void OnBegin();
	protected abstract void OnUpdate(float factor);
}

public class TweenScale : UITweener
{
	public Vector3 from, to;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale>(go, duration, tween => tween.to = scale);
	}

	protected override void OnBegin() { from = transform.localScale; }
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition>(go, duration, tween => tween.to = pos);
	}

	protected override void OnBegin() { from = transform.localPosition; }
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Quaternion from, to;

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		return Begin<TweenRotation>(go, duration, tween => tween.to = rot);
	}

	protected override void OnBegin() { from = transform.localRotation; }
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Slerp(from, to, f); }
}
