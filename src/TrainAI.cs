using UnityEngine;

/// <summary>
/// Marks a train: its cars are the children of this object and are smashed together.
/// </summary>
public class TrainAI : MonoBehaviour {
}
