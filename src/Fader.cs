using UnityEngine;
using System.Collections;

/// <summary>
/// Full-screen fade: FadeIn turns the screen black, FadeOut clears it, over the given seconds.
/// </summary>
public class Fader : MonoBehaviour {
    public static Fader Instance;
    private Renderer rend;

    void Awake() {
        Instance = this;
        rend = GetComponent<Renderer>();
    }

    public void FadeIn(float time) {
        StopCoroutine("onFade");
        StartCoroutine("onFade", new Vector3(1F, time));
    }

    public void FadeOut(float time) {
        StopCoroutine("onFade");
        StartCoroutine("onFade", new Vector3(0F, time));
    }

    // x is the alpha to reach, y the seconds it takes.
    private IEnumerator onFade(Vector3 fade) {
        Color c = rend.material.color;
        float from = c.a;
        for (float t = 0F; t < fade.y; t += Time.deltaTime) {
            c.a = from + (fade.x - from) * t / fade.y;
            rend.material.color = c;
            yield return null;
        }
        c.a = fade.x;
        rend.material.color = c;
    }
}
