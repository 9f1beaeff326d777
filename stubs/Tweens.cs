// Stand-in for NGUI's tweens: Begin moves a value from where it is to the target over the
// given game time, eased by method.
using UnityEngine;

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

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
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
		TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
		tween.to = scale;
		return Begin<TweenScale>(go, duration);
	}

	protected override void OnBegin() { from = transform.localScale; }
	protected override void OnUpdate(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = go.GetComponent<TweenPosition>() ?? go.AddComponent<TweenPosition>();
		tween.to = pos;
		return Begin<TweenPosition>(go, duration);
	}

	protected override void OnBegin() { from = transform.localPosition; }
	protected override void OnUpdate(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Quaternion from, to;

	public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
	{
		TweenRotation tween = go.GetComponent<TweenRotation>() ?? go.AddComponent<TweenRotation>();
		tween.to = rot;
		return Begin<TweenRotation>(go, duration);
	}

	protected override void OnBegin() { from = transform.localRotation; }
	protected override void OnUpdate(float f) { transform.localRotation = Quaternion.Slerp(from, to, f); }
}
