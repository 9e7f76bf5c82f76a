// Stand-in for the LeanTween tweening library: each tween moves or turns its object linearly
// over its time, frame by frame, then runs its completion callback; cancel drops a tween.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad, easeInQuad, easeInBack, easeSpring, easeShake }

public class LTDescr
{
	internal GameObject go;
	internal float time, elapsed;
	internal Action<float> apply;
	internal Action onComplete;
	/// <summary>
	/// Ignored, so every tween keeps a straight linear pace; the library bends the motion along the
	/// chosen curve.
	/// </summary>
	public LTDescr setEase(LeanTweenType ease) { return this; }
	public LTDescr setOnComplete(Action action)
	{
		onComplete = action;
		return this;
	}
}

public class LeanTween
{
	static List<LTDescr> tweens = new List<LTDescr>();

	static LeanTween()
	{
		Engine.OnFrame += Update;
		Engine.OnReset += () => tweens.Clear();
	}

	static void Update()
	{
		foreach(LTDescr d in tweens.ToArray())
		{
			if(!tweens.Contains(d)) continue;
			if(!d.go) { tweens.Remove(d); continue; }
			d.elapsed += Time.deltaTime;
			float t = d.time <= 0f ? 1f : Math.Min(1f, d.elapsed / d.time);
			d.apply(t);
			if(t < 1f) continue;
			tweens.Remove(d);
			if(d.onComplete != null) d.onComplete();
		}
	}

	static LTDescr Add(GameObject go, float time, Action<float> apply)
	{
		LTDescr d = new LTDescr { go = go, time = time, apply = apply };
		tweens.Add(d);
		return d;
	}
	static LTDescr Local(GameObject go, Vector3 to, float time)
	{
		Transform tf = go.transform;
		Vector3 from = tf.localPosition;
		return Add(go, time, t => tf.localPosition = Vector3.Lerp(from, to, t));
	}
	static LTDescr World(GameObject go, Vector3 to, float time)
	{
		Transform tf = go.transform;
		Vector3 from = tf.position;
		return Add(go, time, t => tf.position = Vector3.Lerp(from, to, t));
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time) { return Local(go, to, time); }
	static Vector3 With(Vector3 v, float? x, float? y)
	{
		if(x.HasValue) v.x = x.Value;
		if(y.HasValue) v.y = y.Value;
		return v;
	}
	public static LTDescr moveLocalX(GameObject go, float x, float time) { return Local(go, With(go.transform.localPosition, x, null), time); }
	public static LTDescr moveLocalY(GameObject go, float y, float time) { return Local(go, With(go.transform.localPosition, null, y), time); }
	public static LTDescr move(GameObject go, Vector3 to, float time) { return World(go, to, time); }
	public static LTDescr moveX(GameObject go, float x, float time) { return World(go, With(go.transform.position, x, null), time); }
	public static LTDescr moveY(GameObject go, float y, float time) { return World(go, With(go.transform.position, null, y), time); }
	public static LTDescr rotateZ(GameObject go, float z, float time)
	{
		Transform tf = go.transform;
		Vector3 from = tf.localEulerAngles, to = from;
		to.z = z;
		return Add(go, time, t => tf.localEulerAngles = Vector3.Lerp(from, to, t));
	}
	public static void cancel(GameObject go) { tweens.RemoveAll(d => d.go == go); }
}
