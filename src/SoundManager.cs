/*
 * Keeps two AudioSources. source plays every short clip with PlayOneShot, so several clips can
 * overlap. turbine is a separate source, so onStopTurbine silences it without cutting the others.
 * The clip fields are filled by name, as Scenes.Track1 does by reflection.
 */
using UnityEngine;

/// <summary>
/// Plays the run's sounds: each onPlayX plays its clip on source; the turbine has its own source.
/// </summary>
public class SoundManager : MonoBehaviour {
    public static SoundManager instance;
    public AudioSource source;
    public AudioSource turbine;
    public AudioClip jump;
    public AudioClip swipe;
    public AudioClip hit;
    public AudioClip explode;
    public AudioClip coins;
    public AudioClip victory;
    public AudioClip powerUps;
    public AudioClip orc;

    void Awake() {
        instance = this;
    }

    public void onPlayJump() { source.PlayOneShot(jump); }
    public void onPlaySwipe() { source.PlayOneShot(swipe); }
    public void onPlayHit() { source.PlayOneShot(hit); }
    public void onPlayExplode() { source.PlayOneShot(explode); }
    public void onPlayCoins() { source.PlayOneShot(coins); }
    public void onPlayVictory() { source.PlayOneShot(victory); }
    public void onPlayPowerUps() { source.PlayOneShot(powerUps); }
    public void onPlayOrc() { source.PlayOneShot(orc); }

    public void onStopTurbine() {
        turbine.Stop();
    }
}
