using UnityEngine;

/// <summary>
/// An effect that switches itself off time seconds after it is sent onStartTimer.
/// </summary>
public class EffectAI : MonoBehaviour {
    public float time = 1F;

    void onStartTimer() {
        CancelInvoke();
        Invoke("onSetActiveFalse", time);
    }

    void onSetActiveFalse() {
        gameObject.SetActive(false);
    }
}
