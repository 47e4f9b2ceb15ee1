/*
 * Spins visible coins near the hero and, while the hero's magnet power-up is on, pulls nearby ones
 * toward the magnet point. OnEnable puts each coin back at the local position recorded in Awake,
 * so a re-enabled coin starts where it was placed.
 */
using UnityEngine;

public class CoinsAI : MonoBehaviour
{

    private MeshRenderer rend;
    private Vector3 startPos;

    // Use this for initialization
    void Awake()
    {

        rend = this.gameObject.GetComponent<MeshRenderer>();
        startPos = transform.localPosition;
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        transform.localPosition = startPos;
    }

    // Update is called once per frame
    void Update()
    {
        // Coins the renderer reports as not visible skip all distance checks and movement.
        if (rend.isVisible)
        {
            float dist = Vector3.Distance(transform.position, HeroAI.instanse.transform.position);
            if (HeroAI.instanse.isPowerUpMagnet
                && dist < 9f)
            {
                transform.position = Vector3.Lerp(transform.position, HeroAI.instanse.magnetPoint.position,
                    10f * Time.deltaTime);
            }
            if (dist < 25f)
            {
                transform.Rotate(new Vector3(0, 180f * Time.deltaTime, 0));
            }

        }
    }
}
