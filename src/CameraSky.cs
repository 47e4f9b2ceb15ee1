using UnityEngine;

public class CameraSky : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns five degrees per second about the vertical axis.
        transform.Rotate(new Vector3(0, 5f * Time.deltaTime, 0));
	}
}
