// Stand-in for UniRate, the rate-this-app prompt: the prompt shows and the player answers "rate".
using System;
using UnityEngine;

public class UniRate {
    static UniRate instance;
    public static UniRate Instance => instance ??= new UniRate();
    public event Action OnUserAttemptToRate;

    public void ShowPrompt() {
        Debug.Log("Rate prompt: rate");
        OnUserAttemptToRate?.Invoke();
    }
}
