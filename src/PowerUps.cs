using UnityEngine;

/// <summary>
/// A pickup: activePowerUp is "shield", "magnet", "rocket" or "heart".
/// </summary>
public class PowerUps : MonoBehaviour {
    public string activePowerUp;
}
