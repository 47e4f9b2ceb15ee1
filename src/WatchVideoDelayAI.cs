using UnityEngine;
using System;

/// <summary>
/// Keeps watchBtn off until delay seconds have passed since GameManager.setWatchTime(timerId).
/// </summary>
public class WatchVideoDelayAI : MonoBehaviour {
    public static WatchVideoDelayAI instanse;
    public string timerId;
    public GameObject watchBtn;
    public float delay = 30F;

    void Awake() {
        instanse = this;
    }

    void Update() {
        long watched;
        long.TryParse(PlayerPrefs.GetString(timerId), out watched);
        watchBtn.SetActive((DateTime.Now - DateTime.FromBinary(watched)).TotalSeconds >= delay);
    }
}
