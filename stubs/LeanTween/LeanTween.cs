// Stand-in for the LeanTween tweening library (global namespace): delayed calls and CanvasGroup alpha tweens, advanced once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInExpo }

public class LTDescr {
	private static int next_id = 1;
	internal readonly int unique_id = next_id++;
	internal float time, passed, from, to;
	internal bool started;
	internal CanvasGroup canvas_group;
	internal Action on_complete;
	internal LeanTweenType ease = LeanTweenType.linear;

	public int uniqueId => unique_id;
	public LTDescr setOnComplete(Action onComplete) { on_complete = onComplete; return this; }
	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }

	internal float eased(float t) => ease == LeanTweenType.easeInExpo ? (t >= 1f ? 1f : Mathf.Pow(2f, 10f * (t - 1f))) : t;

	internal bool targetGone => canvas_group is not null && canvas_group == null;

	// Advances by dt; true when finished.
	internal bool step(float dt) {
		if (!started) { started = true; if (canvas_group != null) from = canvas_group.alpha; }
		passed += dt;
		float t = passed + 1e-5f >= time ? 1f : passed / time;
		if (canvas_group != null) canvas_group.alpha = from + (to - from) * eased(t);
		return t >= 1f;
	}
}

public static class LeanTween {
	private static readonly List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr delayedCall(float delayTime, Action callback) => add(new LTDescr { time = delayTime, on_complete = callback });
	public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time) => add(new LTDescr { canvas_group = canvasGroup, to = to, time = time });
	public static void cancel(int uniqueId) => tweens.RemoveAll(t => t.unique_id == uniqueId);

	private static LTDescr add(LTDescr tween) {
		tweens.Add(tween);
		return tween;
	}

	// Once a frame: each running tween advances by Time.deltaTime; a finished one is removed, then completes
	// once; one whose target was destroyed is dropped.
	public static void update() {
		foreach (LTDescr tween in tweens.ToArray()) {
			if (tween.targetGone) tweens.Remove(tween);
			if (!tweens.Contains(tween) || !tween.step(Time.deltaTime)) continue;
			tweens.Remove(tween);
			try { tween.on_complete?.Invoke(); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	internal static void reset() => tweens.Clear();
}
