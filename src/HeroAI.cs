/*
 * Runs the hero of a three-lane runner. Once startRun has run, Update moves it forward through a
 * CharacterController every frame. EasyTouch swipes, or the public onSwipe methods, tween it
 * between the lane x values in swipePositionsX, or start a jump or a roll. Shield, magnet, rocket
 * and blinking run as coroutines started by name, so calling one again restarts its timer. They
 * set flags that the movement and collision code read. Trigger and controller hits choose between
 * wrecking an obstacle, dying, collecting items, locking lanes and finishing, and report to
 * GameManager, SoundManager and MissionControl.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroAI : MonoBehaviour {
    /// <summary>
    /// Tag names checked by the trigger and controller-hit handlers; each value must match the tag
    /// on the scene objects exactly as written.
    /// </summary>
    public static string strObstacles = "Obstalces";
    public static string strCoins = "Coins";
    public static string strOneWay = "OneWay";
    public static string strEnd = "End";
    public static string strFinished = "Finished";
    public static string strPowerUps = "PowerUps";
	/// <summary>
	/// Grows by plusSpeed on each CheckDistanse tick while running and is added to speed in
	/// moveForward, where it also scales jump height and gravity.
	/// </summary>
	private float additionalSpeed;
    public float speed = 6.0F;
    public float jumpSpeed = 8.0F;
    public float gravity = 20.0F;
    /// <summary>
    /// Overwritten in Start by the value in the GameSetting asset, so the inspector value has no
    /// effect at run time.
    /// </summary>
    public float plusSpeed = 0.1F;
    public float rocketSpeed = 5F;
    /// <summary>
    /// Half the lane-change tween time: swipeToPosition tweens over swipeSpeed * 2, so 0.2 gives
    /// 0.4 s.
    /// </summary>
    public float swipeSpeed = 0.2F;
    /// <summary>
    /// Seconds between CheckDistanse ticks; setupUpgrades lowers it, so speed and distance grow
    /// more often.
    /// </summary>
    public float distanseSpeed = 0.5F;
	public string runAnim;
	public string deathAnim;
	public string jumpAnim;
	public string idleAnim;
	public string rocketAnim;
    public Animation animObject;
	
	public GameObject heroPref;
	public SkinnedMeshRenderer skin;

	/// <summary>
	/// The x, y and z components are the target x for lanes 0, 1 and 2; swiping left lowers the
	/// lane index.
	/// </summary>
	public Vector3 swipePositionsX = new Vector3();
	
	public Animator _animator;
	
	private Vector3 moveDirection = Vector3.zero;
	private CharacterController controller;
	/// <summary>
	/// Lane index, kept between 0 and 2 and starting at the middle lane. lastSwipePosotion holds
	/// the lane before the latest swipe, so onGetUp can return there after a side hit.
	/// </summary>
	private int currentSwipePosotion = 1;
	private int lastSwipePosotion = 1;

	private bool isJump;
	public bool isDead;
    private bool isStartRunning;
    private bool isOneWay;
	private bool isBlinking;
	private bool isRolling;
	private bool getUpFromSide;
	public bool isPowerUpShield;
	public bool isPowerUpMagnet;
	public bool isPowerUpRocket;
	public bool canSwipe = true;
	public bool canSwipe2 = true;
	
	public float currentX;
	public float shieldTime = 10F;
	public float magnetTime = 10F;
	public float rocketTime = 10F;
	
	public ParticleSystem coinsEffect;
	public ParticleSystem stackEffect;
	public ParticleSystem expEffect;
	public ParticleSystem getUpEffect;
	public ParticleSystem windEffect;
	public GameObject shieldEffect;
	public GameObject magnetEffect;
	public GameObject rocketEffect;
	public GameObject parashutEffect;
	public Transform magnetPoint;	
	public GameObject monetPack;
	
	public static HeroAI instanse;

	public GameObject loacalCamera;
		
	private RaycastHit hit;
	public bool isInTunnel;
	int range = 10;
	public bool rightIsFree = true;
	public bool leftIsFree = true;
	/// <summary>
	/// When nonzero, the next grounded moveForward uses it as the upward speed in place of the
	/// computed jump, then clears it. swipeToPosition sets it to 5.
	/// </summary>
	private float forceJump;
	/// <summary>
	/// Speed before the first rocket of a flight; onPowersRocket restores speed from it when
	/// landing.
	/// </summary>
	private float groundSpeed;

	void Awake() {
		instanse = this;		
	}

	void Start() {
        // Needs a GameSetting asset named "setting" under Resources; its gamesProgressionSpeed
        // becomes plusSpeed.
        GameSetting settings = (GameSetting)Resources.Load("setting", typeof(GameSetting));
        plusSpeed = settings.gamesProgressionSpeed;
		controller = gameObject.GetComponent<CharacterController>();
		shieldEffect.SetActive(false);
		magnetEffect.SetActive(false);
		rocketEffect.SetActive(false);
		parashutEffect.SetActive(false);
		windEffect.gameObject.SetActive(false);
		getUpEffect.gameObject.SetActive(false);
		monetPack.SetActive(false);
        // The hero starts in the middle lane, matching currentSwipePosotion = 1.
        currentX = swipePositionsX.y;
	    setupUpgrades();
		
		// Started by name so stopCheckDistanse can stop it by name.
		StartCoroutine("CheckDistanse");
	}

    /// <summary>
    /// Maps saved upgrade levels 0 to 5 to values. Each level adds 2 s to magnet, rocket and shield
    /// time (10 to 20) and takes 0.05 s off the distance tick (0.5 to 0.25). It also takes 0.02 off
    /// the swipe time (0.2 to 0.1) and adds 0.5 to the jump (8 to 10.5). Missing keys read as 0 and
    /// give the base values; any other level leaves the inspector value.
    /// </summary>
    private void setupUpgrades() {
        int magnet = PlayerPrefs.GetInt("magnet");
        int rocket = PlayerPrefs.GetInt("rocket");
        int shield = PlayerPrefs.GetInt("shield");
        int speed = PlayerPrefs.GetInt("speed");
        int jump = PlayerPrefs.GetInt("Jump");
        int swipe = PlayerPrefs.GetInt("swipe");

        if (magnet == 0)magnetTime = 10;
        if (magnet == 1) magnetTime = 12;
        if (magnet == 2) magnetTime = 14;
        if (magnet == 3) magnetTime = 16;
        if (magnet == 4) magnetTime = 18;
        if (magnet == 5) magnetTime = 20;
        if (rocket == 0) rocketTime = 10;
        if (rocket == 1) rocketTime = 12;
        if (rocket == 2) rocketTime = 14;
        if (rocket == 3) rocketTime = 16;
        if (rocket == 4) rocketTime = 18;
        if (rocket == 5) rocketTime = 20;
        if (shield == 0) shieldTime = 10;
        if (shield == 1) shieldTime = 12;
        if (shield == 2) shieldTime = 14;
        if (shield == 3) shieldTime = 16;
        if (shield == 4) shieldTime = 18;
        if (shield == 5) shieldTime = 20;
        if (speed == 0) distanseSpeed = 0.5f;
        if (speed == 1) distanseSpeed = 0.45f;
        if (speed == 2) distanseSpeed = 0.4f;
        if (speed == 3) distanseSpeed = 0.35f;
        if (speed == 4) distanseSpeed = 0.3f;
        if (speed == 5) distanseSpeed = 0.25f;
        if (swipe == 0) swipeSpeed = 0.2f;
        if (swipe == 1) swipeSpeed = 0.18f;
        if (swipe == 2) swipeSpeed = 0.16f;
        if (swipe == 3) swipeSpeed = 0.14f;
        if (swipe == 4) swipeSpeed = 0.12f;
        if (swipe == 5) swipeSpeed = 0.1f;
        if (jump == 0) jumpSpeed = 8F;
        if (jump == 1) jumpSpeed = 8.5F;
        if (jump == 2) jumpSpeed = 9F;
        if (jump == 3) jumpSpeed = 9.5F;
        if (jump == 4) jumpSpeed = 10F;
        if (jump == 5) jumpSpeed = 10.5F;
    }

	public void activatePowersMagnet() {
		// Started by name, so a second pickup stops the earlier timer and runs the full time again.
		StopCoroutine("onPowersMagnet");
		StartCoroutine("onPowersMagnet");
	}
	
	public IEnumerator onPowersMagnet() {
		isPowerUpMagnet = true;
		magnetEffect.SetActive(true);
		yield return new WaitForSeconds(magnetTime);
		isPowerUpMagnet = false;
		magnetEffect.SetActive(false);
	}
	
	public void activateBlinking(float time) {
		StopCoroutine("onBlinking");
		StartCoroutine("onBlinking", time);
	}

	/// <summary>
	/// Turns off collisions between layers 10 and 11 and flickers the skin. There are 51 waits of
	/// t/50 in the loop and one more after it, so protection lasts 52·t/50: t = 5 gives 5.2 s. The
	/// skin always ends visible.
	/// </summary>
	public IEnumerator onBlinking(float t) {
		Physics.IgnoreLayerCollision(10, 11, true);
		isBlinking = true;
		bool isShown = false;
		for(int i = 0; i <= 50; i++) {
			yield return new WaitForSeconds(t/50F);	
			isShown = !isShown;
			if(skin) {
				skin.enabled = isShown;
			}
		}
		yield return new WaitForSeconds(t/50F);
		Physics.IgnoreLayerCollision(10, 11, false);
		isBlinking = false;
		if(skin) {
			skin.enabled = true;
		}
	    }

	public void activatePowersRocket() {
		// Clearing isJump and stopping onJump stops moveForward, which still runs its jump branch
		// during the rocket, from applying a pending jump impulse.
		isJump = false;
		StopCoroutine("onJump");
		StopCoroutine("onPowersRocket");
		if (!isPowerUpRocket) {
			groundSpeed = speed;
		}
		StartCoroutine("onPowersRocket");
	}
	
	/// <summary>
	/// Rocket sequence: a 1 s rise to local y 10 with gravity at 0, rocketTime at boosted speed,
	/// then a 2 s descent while a 6 s blink starts. After that it restores the flags and sets
	/// gravity to 20, not to the earlier inspector value.
	/// </summary>
	public IEnumerator onPowersRocket() {
		GameManager.instanse.setupFlyMonetPack();
		isPowerUpRocket = true;
		rocketEffect.SetActive(true);
        
		animTest.instanse.onFly();				
		LeanTween.moveLocalY(gameObject, 10, 1F);		
		// With gravity 0, gr in moveForward is 0 and y is rebuilt as 0 each frame, so only the
		// tween changes height.
		gravity = 0;
		GameManager.instanse.moveCameraToRocketPosition(1F);
		yield return new WaitForSeconds(1F);
		windEffect.gameObject.SetActive(true);
		windEffect.Play();
		// The rocket bonus is added to the speed the hero had before the first rocket of this
		// flight, so a rocket restarted mid-flight does not add it twice.
		speed = groundSpeed + rocketSpeed;
		yield return new WaitForSeconds(rocketTime);
		rocketEffect.SetActive(false);		
		LTDescr landing = LeanTween.moveLocalY(gameObject, 0F, 2F);		
		// The blink (about 6.24 s) outlasts the 2 s descent, so obstacles stay harmless for a
		// while after touchdown.
		activateBlinking(6F);
		windEffect.Stop();
		windEffect.gameObject.SetActive(false);		
		speed = groundSpeed;
        SoundManager.instance.onStopTurbine();
		yield return new WaitForSeconds(2F);
		// Cancels only the landing, so a lane change still running ends in its lane.
		LeanTween.cancel(landing.id);
		isPowerUpRocket = false;
		animTest.instanse.onRunning();
		gravity = 20;
		GameManager.instanse.moveCameraToGamePosition(1F);
		GameManager.instanse.hideFlyMonetPack ();
		parashutEffect.SetActive(false);
	}
	
	public void activatePowersShield() {
		StopCoroutine("onPowersShield");
		StartCoroutine("onPowersShield");
	}
	
	public IEnumerator onPowersShield() {
		isPowerUpShield = true;
		shieldEffect.SetActive(true);
		yield return new WaitForSeconds(shieldTime);
		// The blink starts before the flag is cleared, so protection carries on with no gap after
		// the shield ends.
		activateBlinking( 5F);
		isPowerUpShield = false;
		shieldEffect.SetActive(false);	
	}
	
	/// <summary>
	/// The short wait comes before forward movement is switched on; the hero model's rotation is
	/// reset first.
	/// </summary>
	public IEnumerator onStartRunning() {
		yield return new WaitForSeconds(0.1F);
        heroPref.transform.localEulerAngles = Vector3.zero;
        isStartRunning = true;
        GameManager.instanse.showGameGUI();
		animTest.instanse.onRunning();		
		GameManager.instanse.moveCameraToGamePosition(1F);
	}
	
	public void startRun() {		
		StartCoroutine(onStartRunning());             
	}	
    private void OnEnable() {
		EasyTouch.On_SwipeEnd += On_SwipeEnd;
	}
	
	private void OnDestroy() {
		EasyTouch.On_SwipeEnd -= On_SwipeEnd;
	}
	
    private void moveForward() {
        // Forward velocity is rebuilt only when grounded or flying. In the air the previous
        // moveDirection is kept, so forward speed is fixed for the whole jump while gravity builds
        // on y.
        if (controller.isGrounded || isPowerUpRocket) {            
            moveDirection = new Vector3(0F, 0F, 1F);
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed + additionalSpeed;
            if (isJump) {
                // Takeoff re-arms canSwipe2, so one lane change is allowed during a jump.
                canSwipe2 = true;
                isJump = false;				
                if(forceJump != 0) {
                    moveDirection.y = forceJump;						
					forceJump = 0;
				} else {
					// Only additionalSpeed is halved, by operator precedence. With speed 6 and
					// jumpSpeed 8, additionalSpeed 0 gives 8 + 8·1/2 = 12, and additionalSpeed 2
					// gives 8 + 8·(7/6)/2 ≈ 12.67.
					moveDirection.y = jumpSpeed + (jumpSpeed * ((speed + additionalSpeed / 2F)  / speed) / 2F);
				}
            }
        }
		
		// Gravity grows with speed: with gravity 20 and speed 6, additionalSpeed 0 gives 40, and
		// additionalSpeed 3 gives 20 + 20·9/6 = 50.
		float gr = gravity + (gravity * ((speed + additionalSpeed)  / speed));
        moveDirection.y -= gr * Time.smoothDeltaTime;
        controller.Move(moveDirection * Time.smoothDeltaTime);
    }
	
    void Update() {
		// Releasing the press re-arms both gates, so each press gives one swipe action.
		if(Input.GetMouseButtonUp(0)) {
			canSwipe = true;
			canSwipe2 = true;
		}
		
        if (!isDead && isStartRunning) {
            moveForward();
        }
		
		
		if(loacalCamera != null) {
			// In a tunnel the local camera eases down 1.62 and tilts about 10°, otherwise back to
			// zero, moving a 3·deltaTime share of the gap each frame.
			if(isInTunnel) {
				loacalCamera.transform.localPosition = Vector3.Lerp(loacalCamera.transform.localPosition, new Vector3(0F, -1.62F, 0F), 3F * Time.deltaTime);
				loacalCamera.transform.localRotation = Quaternion.Lerp(loacalCamera.transform.localRotation, Quaternion.Euler(new Vector3(-10.19F, 0F, 0F)), 3F * Time.deltaTime);
			} else {
				loacalCamera.transform.localPosition = Vector3.Lerp(loacalCamera.transform.localPosition, new Vector3(0F, 0F, 0F), 3F * Time.deltaTime);
				loacalCamera.transform.localRotation = Quaternion.Lerp(loacalCamera.transform.localRotation, Quaternion.Euler(new Vector3(0F, 0F, 0F)), 3F * Time.deltaTime);			
			}
		}
    }

	public void onSwipeLeft() {
		// Lane changes need both gates and no one-way lock. At an edge lane the clamped index is
		// unchanged, but swipeToPosition still runs, with its sound and animation.
		if (!isDead && isStartRunning && !isOneWay && canSwipe && canSwipe2) {
			canSwipe = false;
			canSwipe2 = false;
			lastSwipePosotion = currentSwipePosotion;
			currentSwipePosotion--;
			if (currentSwipePosotion<0) {
				currentSwipePosotion = 0;
			}
			swipeToPosition (currentSwipePosotion);
		}
	}
	
	public void onSwipeRight() {
		if (!isDead && isStartRunning && !isOneWay && canSwipe && canSwipe2) {
			canSwipe = false;
			canSwipe2 = false;
			lastSwipePosotion = currentSwipePosotion;
			currentSwipePosotion++;
			if (currentSwipePosotion>2) {
				currentSwipePosotion = 2;
			}			
			swipeToPosition (currentSwipePosotion, true);
		}			
	}

	public void onSwipeUp() {
		// A jump needs only canSwipe, which onJump re-arms after 0.7 s; it is not allowed while
		// flying.
		if (!isDead && isStartRunning && !isPowerUpRocket && canSwipe) {
			canSwipe = false;
			StartCoroutine("onJump");
		}	
	}
	
	public void onSwipeDown() {
		if (!isDead && isStartRunning && !isPowerUpRocket && canSwipe) {
			canSwipe = false;
			StartCoroutine(onRoll());
		}	
	}
	
	/// <summary>
	/// EasyTouch handler: each direction acts as the matching onSwipeLeft/Right/Up/Down.
	/// </summary>
	private void On_SwipeEnd(Gesture gesture) {
		if (!isDead && isStartRunning) {
			switch(gesture.swipe) {
            	case EasyTouch.SwipeDirection.Left:         		                        
                case EasyTouch.SwipeDirection.UpLeft:      		
                case EasyTouch.SwipeDirection.DownLeft:                                        				
                		onSwipeLeft();
                	break;
                case EasyTouch.SwipeDirection.Right:
                case EasyTouch.SwipeDirection.UpRight:        		              
                case EasyTouch.SwipeDirection.DownRight:
                		onSwipeRight();
                	break;
                case EasyTouch.SwipeDirection.Up:
                		onSwipeUp();
                	break; 
                case EasyTouch.SwipeDirection.Down:        		              
                		onSwipeDown();
                	break;                                                
            }			
		}		
	}

	/// <summary>
	/// Turns off collisions between layers 10 and 11 for 0.4 s. It then checks for a stall twice,
	/// right away and 0.4 s later, since obstacles ignored during the roll may now block the hero.
	/// </summary>
	public IEnumerator onRoll() {
		Physics.IgnoreLayerCollision(10, 11, true);
		SoundManager.instance.onPlayJump();
		isRolling = true;
		animTest.instanse.onRoll();
		yield return new WaitForSeconds(0.4F);		
		if (!isDead && !isPowerUpRocket) {			
			animTest.instanse.onRunning();
		}
		canSwipe = true;
		isRolling = false;
		Physics.IgnoreLayerCollision(10, 11, false);
        checkDeath("roll");
        yield return new WaitForSeconds(0.4F);
        checkDeath("roll");		
	}
	
	
	public IEnumerator onJump() {
		SoundManager.instance.onPlayJump();				
		// moveForward takes up the flag on the next grounded frame and turns it into upward speed.
		isJump = true;
		animTest.instanse.onJump();
		yield return new WaitForSeconds(0.7F);	
		if (!isDead && !isPowerUpRocket) {			
			animTest.instanse.onRunning();
		}
		canSwipe = true;
	}
	
	/// <summary>
	/// With plusSpeed 0.1 and distanseSpeed 0.5, additionalSpeed rises by 0.2 each second, and
	/// GameManager's distance advances each tick.
	/// </summary>
	public IEnumerator CheckDistanse() {
        yield return new WaitForSeconds(distanseSpeed);
		if (!isDead && isStartRunning) {
			additionalSpeed += plusSpeed;
			GameManager.instanse.addDistanse();
		}
		// Restarts itself by name, so stopCheckDistanse's StopCoroutine ends this loop.
		StartCoroutine("CheckDistanse");
	}

	private void swipeToPosition(int position, bool bRight = false) {
		canSwipe = false;
		canSwipe2 = false;
		SoundManager.instance.onPlaySwipe();
		
		if ( position>2) {
			position = 2;
		}
		if ( position<0) {
			position = 0;
		}
		
		// Only x is used, as the target of a local-x tween; y and z stay under the controller.
		Vector3 startingPosition = transform.position;
		if ( position == 0) {
			startingPosition.x = swipePositionsX.x;
		}
		if ( position == 1) {
			startingPosition.x = swipePositionsX.y;
		}
		if ( position == 2) {
			startingPosition.x = swipePositionsX.z;
		}		
		
		if (!isPowerUpRocket) {
			if (controller.isGrounded) {            					
				// Grounded but above y 1, such as on a raised surface, the hero gets a small
				// forced jump of 5 in place of the sideways animation.
				if (transform.position.y > 1F) {
					forceJump = 5F;
					isJump = true;
					animTest.instanse.onJump();
				} else {
					if (bRight) {
						animTest.instanse.onWheelRight();
					} else {
						animTest.instanse.onWheelLeft();
					}
				}
			} else {
					// Airborne lane changes play the flip animation.
					animTest.instanse.onFlip();		
			}
		}
		// The tween runs alongside controller.Move, and its completion brings back the run
		// animation unless the hero is flying.
		LeanTween.moveLocalX(gameObject, startingPosition.x, swipeSpeed * 2F).setEase(LeanTweenType.easeOutCubic).setOnComplete(()=>{
			moveDirection.x = 0F;
			if (!isPowerUpRocket) {
                if (controller.isGrounded)
                {
					animTest.instanse.onRunning();
				} else {
					animTest.instanse.onRunning();
				}
			}
		});
	}
	
	/// <summary>
	/// Revives the hero with a 4 s blink (about 4.16 s of protection). If the death came from a
	/// trigger obstacle, it also returns to the lane held before the last swipe.
	/// </summary>
	public void onGetUp() {
		canSwipe = true;
		activateBlinking(4F);
		isDead = false;
        getUpEffect.gameObject.SetActive(true);
        getUpEffect.Play();
		getUpEffect.gameObject.SendMessage("onStartTimer");
		animTest.instanse.onRunning();
		if (getUpFromSide) {
			getUpFromSide = false;
			currentSwipePosotion = lastSwipePosotion;
			swipeToPosition(lastSwipePosotion);
		}	
	}
	
	public void stopCheckDistanse() {
		StopCoroutine("CheckDistanse");
	}
	
	private void playDeath() {
        animTest.instanse.onDead();	
		stackEffect.gameObject.SetActive(true);
		stackEffect.gameObject.SendMessage("onStartTimer");	
		stackEffect.Play();
		GameManager.instanse.checkGameOver();
	}

    /// <summary>
    /// A death counts only when forward speed is below 1, meaning the hero was actually stopped.
    /// Tweens are paused here, while the trigger death path cancels them. isDead is set even when
    /// already dead.
    /// </summary>
    private void checkDeath(string fromS = "null")
    {
        float z = controller.velocity.z;        
        if ((z < 1f) && (isStartRunning)){
            if (!isDead)
            {
                if (fromS == "roll")
                {
                    Debug.Log("from roll");
                }
                LeanTween.pauseAll();
                SoundManager.instance.onPlayHit();
                playDeath();               
            }
            isDead = true;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag(strObstacles))
        {
            // Shield or blinking wrecks the obstacle. ObstaclesAI can force a lane shift, and the
            // lane index is updated after the tween starts.
            if (isPowerUpShield || isBlinking)
            {
                SoundManager.instance.onPlayExplode();
                if (other.gameObject.GetComponent<ObstaclesAI>() != null && other.gameObject.GetComponent<ObstaclesAI>().isForceMove)
                {
                    swipeToPosition(other.gameObject.GetComponent<ObstaclesAI>().forceMoveNumber);
                    currentSwipePosotion = other.gameObject.GetComponent<ObstaclesAI>().forceMoveNumber;
                }
                GameManager.instanse.onShake();
                expEffect.gameObject.SetActive(true);
                expEffect.gameObject.SendMessage("onStartTimer");
                expEffect.gameObject.transform.position = other.gameObject.transform.position;
                expEffect.Play();
                // Reads the obstacle's parent, so obstacle triggers need a parent transform. A
                // TrainAI parent has all its children hidden.
                if (other.gameObject.transform.parent.gameObject.GetComponent<TrainAI>() != null)
                {
                    foreach (Transform t in other.gameObject.transform.parent)
                    {
                        t.gameObject.SetActive(false);
                    }
                }
                else
                {
                    other.gameObject.SetActive(false);
                }
                
        if(GameManager.instanse.mType == GameManager.MissionType.DestroyObstacles) {
            MissionControl.instanse.updateProgress(1);
        }
			} else if(!isDead) {
				SoundManager.instance.onPlayHit();
                // Marks a trigger death so onGetUp moves the hero back to its previous lane.
                getUpFromSide = true;
				isDead = true;
				LeanTween.cancelAll();
				playDeath();
			}			
		}
			
		if (other.gameObject.CompareTag(strCoins)) {
			other.gameObject.SetActive(false);
			coinsEffect.gameObject.SetActive(true);
			coinsEffect.gameObject.SendMessage("onStartTimer");
			coinsEffect.Play();
			SoundManager.instance.onPlayCoins();
			GameManager.instanse.addCoins();
		}
		
		if (other.gameObject.CompareTag(strOneWay)) {
			other.gameObject.SetActive(false);
			// Each OneWay marker flips the lock, so the first one stops lane changes and the next
			// one allows them again.
			isOneWay = !isOneWay;
		}

		if (other.gameObject.CompareTag(strFinished)) {
			animObject.CrossFade(idleAnim);
			// Setting isDead stops forward motion and swipes while the hero moves onto the finish
			// marker and the model turns 180°.
			isDead = true;
			LeanTween.move(gameObject, other.gameObject.transform.position, 0.5F);
			LeanTween.rotateY(animObject.gameObject, 180F, 0.5F);
			other.gameObject.SetActive(false);
			GameManager.instanse.moveCameraToFinnishPosition(2F);
			GameManager.instanse.StartCoroutine(GameManager.instanse.onLevelComplete());
			SoundManager.instance.onPlayVictory();
		}		

		if (other.gameObject.CompareTag(strPowerUps)) {
			PowerUps powerUp = other.gameObject.GetComponent<PowerUps>();
			if (powerUp) {			
                // Mission progress counts any pickup with a PowerUps component, even if
                // activePowerUp matches none of the four names below.
                if(GameManager.instanse.mType == GameManager.MissionType.PowerUps) {
                    MissionControl.instanse.updateProgress(1);
                } 
                    SoundManager.instance.onPlayPowerUps();
					if (powerUp.activePowerUp == "shield") {
						other.gameObject.SetActive(false);
						activatePowersShield();						
					} 
					if (powerUp.activePowerUp == "magnet") {
						other.gameObject.SetActive(false);
						activatePowersMagnet();
					}
					if (powerUp.activePowerUp == "rocket") {
						other.gameObject.SetActive(false);						
						activatePowersRocket();						
					}
					if (powerUp.activePowerUp == "heart") {
						other.gameObject.SetActive(false);						
						GameManager.instanse.addLifes();
					}
			}
		}
	}
	
	private void OnTriggerStay(Collider other) {
		// Set on every frame spent inside an End trigger and cleared on leaving it; this drives
		// the camera easing in Update.
		if (other.gameObject.tag == strEnd) {
			isInTunnel = true;
		}
	}
	
	private void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == strEnd) {
			isInTunnel = false;
		}
	}

	/// <summary>
	/// Solid contacts with obstacles. Under protection an obstacle is wrecked only when forward
	/// speed has dropped below 1. Without protection checkDeath uses the same test, so side
	/// contacts that do not stall the hero are ignored.
	/// </summary>
	private void OnControllerColliderHit (ControllerColliderHit hit) {
		if (hit.gameObject.CompareTag(strObstacles)) {
			if (isPowerUpShield || isBlinking) {
				float z = controller.velocity.z;
				if (z < 1f) {
					SoundManager.instance.onPlayExplode();
					if (hit.gameObject.GetComponent<ObstaclesAI>() != null && hit.gameObject.GetComponent<ObstaclesAI>().isForceMove) {
						swipeToPosition(hit.gameObject.GetComponent<ObstaclesAI>().forceMoveNumber);
						currentSwipePosotion = hit.gameObject.GetComponent<ObstaclesAI>().forceMoveNumber;
					}
					expEffect.gameObject.SetActive(true);
					expEffect.gameObject.SendMessage("onStartTimer");					
					expEffect.gameObject.transform.position = hit.gameObject.transform.position;
					expEffect.Play();
					hit.gameObject.SetActive(false);
                    if (GameManager.instanse.mType == GameManager.MissionType.DestroyObstacles)
                    {
                        MissionControl.instanse.updateProgress(1);
                    }
				}
			} else {
                checkDeath();
			}
		}
	}
}
