using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    
    // Transform of the camera to shake. Grabs the gameObject's transform
    // if null.
    public Transform camTransform;
    
    // How long the object should shake for.
    public float shake = 0;
    
    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;
    
    Vector3 originalPos;
    
    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = (Transform) GetComponent(typeof (Transform));
        }
    }
    
    public void DoShake()
    {
        // Shakes for 0.4 seconds at decreaseFactor 1.
        shake = 0.4f;
    }
    
    void OnEnable()
    {
        // Rest position is captured on enable, so moving the camera while enabled is overwritten
        // by shakes.
        originalPos = camTransform.localPosition;
    }
    
    void Update()
    {
        if (shake > 0)
        {
            // Offset is random within a sphere of radius shakeAmount around the rest position.
            camTransform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            // Clamps shake to zero and holds the camera at its rest position.
            camTransform.localPosition = originalPos;
        }
    }
}
