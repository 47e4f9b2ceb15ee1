/*
 * Drives a boss that chases the hero and loses lives to obstacles. While alive and not hit, each
 * frame it eases toward a point distanseToHero behind the hero on z. Hitting an obstacle-tagged
 * object shows the hero's explosion there, disables the object and takes a life. A hit pauses the
 * chase until the hit animation ends, and the last life plays death, ends boss time and hides the
 * boss after two seconds. onSetup resets state for a new appearance.
 */
using UnityEngine;

public class BossAI : MonoBehaviour
{
    public float distanseToHero = 5f;
    public string runAnim;
    public string deathAnim;
    public string hitAnim;
    public float AnimSpeed = 3f;
    public float speed = 3f;

    /// <summary>
    /// maxLifes grows by 5 after each death, so successive onSetup calls give 20, then 25, then 30
    /// lives.
    /// </summary>
    public int maxLifes = 20;

    private bool isDead = false;
    private bool isHit = false;

    private int currentLifes;

    // Use this for initialization
    void Start()
    {
        this.gameObject.GetComponent<Animation>()[runAnim].speed = AnimSpeed;
    }

    void onSetup()
    {
        isDead = false;
        isHit = false;
        currentLifes = maxLifes;
        this.gameObject.GetComponent<Animation>().CrossFade(runAnim);
        this.gameObject.GetComponent<Animation>().Sample();
        SoundManager.instance.onPlayOrc();
    }

    // Update is called once per frame
    void Update()
    {
        if (!isDead)
        {
            if (!isHit)
            {
                Vector3 pos = GameManager.instanse.hero.position;
                pos.z -= distanseToHero;
                // The Lerp factor is speed times deltaTime: at speed 3 and 60 fps it closes about
                // 5% of the gap per frame.
                transform.position = Vector3.Lerp(transform.position, pos, speed * Time.deltaTime);
            }

        }

    }


    void onSetActiveFalse()
    {
        this.gameObject.SetActive(false);
    }
    void onHitFalse()
    {
        isHit = false;
        this.gameObject.GetComponent<Animation>().CrossFade(runAnim);
    }

    void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.CompareTag(HeroAI.strObstacles))
        {
            HeroAI.instanse.expEffect.gameObject.SetActive(true);
            HeroAI.instanse.expEffect.gameObject.SendMessage("onStartTimer");
            HeroAI.instanse.expEffect.gameObject.transform.position = other.gameObject.transform.position;
            HeroAI.instanse.expEffect.Play();
            other.gameObject.SetActive(false);

            currentLifes--;
            if (currentLifes <= 0)
            {
                if (GameManager.instanse.mType == GameManager.MissionType.AvoidBoss)
                {
                    MissionControl.instanse.updateProgress(1);
                }
                isDead = true;
                this.gameObject.GetComponent<Animation>().CrossFade(deathAnim);
                RoadsAI.instance.isBossTime = false;
                GameManager.instanse.moveCameraToGamePosition(4f);
                maxLifes += 5;
                GameManager.instanse.StartCoroutine(GameManager.instanse.onBossTime());
                Invoke("onSetActiveFalse", 2f);
            }
            else
            {
                isHit = true;
                this.gameObject.GetComponent<Animation>().CrossFade(hitAnim);
                // Dropping any pending onHitFalse from an earlier hit makes the pause restart from
                // this hit.
                CancelInvoke();
                Invoke("onHitFalse", this.gameObject.GetComponent<Animation>()[hitAnim].length);
            }
        }
    }

}
