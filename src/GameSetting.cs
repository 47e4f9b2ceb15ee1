using UnityEngine;

/// <summary>
/// Settings asset loaded from Resources/setting: the ads that unlock a free upgrade level or a
/// character, the deaths before the rate prompt, the speed added per distance tick, and the date
/// from which the rate prompt may show.
/// </summary>
public class GameSetting : ScriptableObject {
    public int watchToUnlockMagnet;
    public int watchToUnlockHealth;
    public int watchToUnlockRocket;
    public int watchToUnlockShield;
    public int watchToUnlockSwipe;
    public int watchToUnlockSpeed;
    public int watchToUnlockJump;
    public int watchToUnlockDog2;
    public int watchToUnlockDog3;
    public int watchToUnlockDog4;
    public int watchToUnlockDog5;
    public int showRateMeAfterDeath;
    public float gamesProgressionSpeed;
    public string rateDate;
}
