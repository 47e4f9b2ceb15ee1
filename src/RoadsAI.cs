using UnityEngine;

/// <summary>
/// The road of the run; isBossTime is true while a boss chases the hero.
/// </summary>
public class RoadsAI : MonoBehaviour {
    public static RoadsAI instance;
    public bool isBossTime;

    void Awake() {
        instance = this;
    }
}
