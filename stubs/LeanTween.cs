// Stand-in for LeanTween, the tweening library: tweens of position, scale and rotation that the
// engine advances once a frame.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeOutCubic, easeSpring }

public class LTDescr {
    public int id;
    public LeanTweenType tweenType;
    internal GameObject go;
    internal Func<Vector3> from;
    internal Action<Vector3> set;
    internal Vector3 start, to;
    internal float time, delay, passed;
    internal bool begun, pingPong, paused;
    internal Action done;

    public LTDescr setDelay(float seconds) { delay = seconds; return this; }
    public LTDescr setEase(LeanTweenType type) { tweenType = type; return this; }
    public LTDescr setLoopPingPong() { pingPong = true; return this; }
    public LTDescr setOnComplete(Action action) { done = action; return this; }
}

public static class LeanTween {
    static List<LTDescr> tweens = new List<LTDescr>();
    static int ids;

    static LTDescr add(GameObject go, Func<Vector3> from, Action<Vector3> set, Vector3 to, float time) {
        LTDescr d = new LTDescr { id = ++ids, go = go, from = from, set = set, to = to, time = time };
        tweens.Add(d);
        return d;
    }

    public static LTDescr move(GameObject go, Vector3 to, float time) =>
        add(go, () => go.transform.position, v => go.transform.position = v, to, time);

    public static LTDescr moveLocal(GameObject go, Vector3 to, float time) =>
        add(go, () => go.transform.localPosition, v => go.transform.localPosition = v, to, time);

    public static LTDescr moveLocalX(GameObject go, float x, float time) =>
        add(go, () => go.transform.localPosition, v => { Vector3 p = go.transform.localPosition; p.x = v.x; go.transform.localPosition = p; }, new Vector3(x, 0), time);

    public static LTDescr moveLocalY(GameObject go, float y, float time) =>
        add(go, () => go.transform.localPosition, v => { Vector3 p = go.transform.localPosition; p.y = v.y; go.transform.localPosition = p; }, new Vector3(0, y), time);

    public static LTDescr scale(GameObject go, Vector3 to, float time) =>
        add(go, () => go.transform.localScale, v => go.transform.localScale = v, to, time);

    public static LTDescr rotateY(GameObject go, float y, float time) {
        Quaternion q = go.transform.localRotation;
        return add(go, () => Vector3.zero, v => go.transform.localRotation = Quaternion.Lerp(q, Quaternion.Euler(new Vector3(0, y)), v.x), new Vector3(1, 0), time);
    }

    public static void cancel(int id) => tweens.RemoveAll(d => d.id == id);
    public static void cancelAll() => tweens.Clear();
    public static void pauseAll() => tweens.ForEach(d => d.paused = true);

    public static void update() {
        foreach (LTDescr d in tweens.ToArray()) {
            if (!d.go) tweens.Remove(d);
            if (d.paused || !tweens.Contains(d)) continue;
            d.passed += Time.deltaTime;
            if (d.passed < d.delay) continue;
            if (!d.begun) { d.begun = true; d.start = d.from(); }
            float t = d.time <= 0 ? 1 : (d.passed - d.delay) / d.time;
            if (d.pingPong) t = t % 2 > 1 ? 2 - t % 2 : t % 2;
            t = Math.Min(t, 1);
            // Only easeOutCubic bends the curve in this stub; easeSpring moves at the same even
            // rate as linear. In LeanTween, easeSpring overshoots and then settles like a spring.
            float e = d.tweenType == LeanTweenType.easeOutCubic ? 1 - (1 - t) * (1 - t) * (1 - t) : t;
            d.set(d.start + (d.to - d.start) * e);
            if (t >= 1 && !d.pingPong) {
                tweens.Remove(d);
                d.done?.Invoke();
            }
        }
    }
}
