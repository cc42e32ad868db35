// Stand-in for the NGUI tweens, which no package registry serves: a tween moves its value from where it was to
// its target over its duration, one step each frame, then disables itself.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method
	{
		Linear,
		EaseInOut
	}

	public Method method = Method.Linear;
	public float duration = 1f;
	private float m_Factor;
	private bool m_Forward = true;

	void Update()
	{
		m_Factor = Mathf.Clamp01(m_Factor + (m_Forward ? 1f : -1f) * (duration > 0f ? Time.deltaTime / duration : 1f));
		Sample();
		if (m_Factor == (m_Forward ? 1f : 0f))
		{
			enabled = false;
		}
	}

	public void Reset()
	{
		m_Factor = m_Forward ? 0f : 1f;
		Sample();
	}

	public void Play(bool forward)
	{
		m_Forward = forward;
		enabled = true;
	}

	private void Sample()
	{
		// NGUI eases EaseInOut along a sine curve and has more methods; this stub uses smoothstep
		// and has two.
		OnUpdate(method == Method.EaseInOut ? m_Factor * m_Factor * (3f - 2f * m_Factor) : m_Factor);
	}

	protected abstract void OnUpdate(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.m_Factor = 0f;
		tween.m_Forward = true;
		tween.enabled = true;
		return tween;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;
	/// <summary>
	/// Unlike in NGUI, value here sets no widget's alpha.
	/// </summary>
	public float value = 1f;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = tween.value;
		tween.to = alpha;
		return tween;
	}

	protected override void OnUpdate(float factor)
	{
		value = from + (to - from) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}
