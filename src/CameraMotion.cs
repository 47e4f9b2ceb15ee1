using UnityEngine;

public class CameraMotion : MonoBehaviour {
    public Transform target;
    private Vector3 targetPos;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // Runs in LateUpdate so it follows the target after it has moved this frame; 12f sets how
        // tightly it trails.
        transform.position = Vector3.Lerp(transform.position, target.position, 12f * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, 12f * Time.deltaTime);
	}
}
