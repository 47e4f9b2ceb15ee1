/*
 * Recycles background parts along z: each frame, any part more than 62 units behind the hero's z
 * is moved 207.988 units forward.
 */
using UnityEngine;

public class BackAI : MonoBehaviour {

    public GameObject[] parts;

    private Transform heroTr;
    // Use this for initialization
    void Start () {
        // Cached once here; Update reads it every frame.
        heroTr = GameManager.instanse.hero;
    }

    // Update is called once per frame
    void Update () {
        foreach (GameObject part in parts)
        {
            float distZ = part.transform.position.z - heroTr.position.z;
            if (distZ < -62)
            {
                Vector3 pos = part.transform.position;
                pos.z += 207.988f;
                part.transform.position = pos;
            }
        }
    }
}
