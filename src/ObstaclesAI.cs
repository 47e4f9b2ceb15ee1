using UnityEngine;

/// <summary>
/// An obstacle that, when smashed, pushes the hero to lane forceMoveNumber (0..2) if isForceMove.
/// </summary>
public class ObstaclesAI : MonoBehaviour {
    public bool isForceMove;
    public int forceMoveNumber;
}
