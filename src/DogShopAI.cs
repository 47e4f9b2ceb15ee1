/*
 * Drives the character shop screen. It reads and writes coins, the selected character and each
 * character's unlock counter in PlayerPrefs. Every action (buying, selecting, watching an ad,
 * rating) updates those keys and then calls loadDogInformation to rebuild the buttons and prompts
 * for the shown character. Navigation slides the character strip and reloads the view when the
 * tween finishes.
 */
using UnityEngine;

/// <summary>
/// Shop screen. PlayerPrefs "dog_N" holds character N's state: 1 means owned, above 1 shows the ad
/// prompt with N-1 ads left, and 0 (a missing key) means no countdown, for a character with no ads.
/// </summary>
public class DogShopAI : MonoBehaviour
{
	public static DogShopAI instanse;
	public Transform dogCont;
	public int maxDogs = 5;
	private int currentDog = 1;
	public tk2dTextMesh Coinslabel;
	public tk2dTextMesh watchLeftlabel;

	public GameObject buyBtn;
	public GameObject selectBtn;
	public GameObject selected;

	public GameObject rateObject;
	public GameObject watchObject;

	public tk2dTextMesh priceLabel;
	public int deathCount = 0;
	public bool canShowRate=false;

	private GameSetting set;
	/// <summary>
	/// Subscribes to the rate event here, and OnDestroy unsubscribes it, so a destroyed shop is
	/// never called back.
	/// </summary>
	void Awake()
	{
		instanse = this;
		UniRate.Instance.OnUserAttemptToRate += OnUserAttemptToRate;
		deathCount = PlayerPrefs.GetInt("death");
		Debug.Log("death="+deathCount);
	}
	/// <summary>
	/// The setting asset must be loaded before loadDogInformation, which reads its ad counts.
	/// </summary>
	void Start ()
	{
		set = (GameSetting)Resources.Load("setting", typeof(GameSetting));
		canShowRate = deathCount >= set.showRateMeAfterDeath;
		updateCoins();
		loadDogInformation(currentDog);
	}
	void OnDestroy()
	{
		UniRate.Instance.OnUserAttemptToRate -= OnUserAttemptToRate;

	}
	/// <summary>
	/// Rating unlocks whichever character is shown and sets "rate", which hides the rate prompt
	/// from then on.
	/// </summary>
	void OnUserAttemptToRate()
	{
		
		Debug.Log("Yeh, great, user want to rate us!");
		PlayerPrefs.SetInt("dog_"+currentDog,1);
		PlayerPrefs.SetInt("rate",1);
		PlayerPrefs.Save();
		
		updateCoins();
		loadDogInformation(currentDog);
	}
	
	void updateCoins()
	{
		Coinslabel.text = PlayerPrefs.GetInt("coins").ToString();
		Coinslabel.Commit();
	}
	
	void Update ()
	{
	
	}

	/// <summary>
	/// At the last character the index is clamped back and no tween runs.
	/// </summary>
	public void onRight()
	{
		currentDog++;
		if (currentDog > maxDogs)
		{
			currentDog = maxDogs;
		}
		else{
			switchToPosition(currentDog);
		}
	}
	
	public void rateNow()
	{
		// Open main rate dialog
		UniRate.Instance.ShowPrompt();
	}

	/// <summary>
	/// The watch-time call uses the timerId that loadDogInformation set for the shown character.
	/// Each watched ad lowers the stored counter by one, so a counter of 2 becomes 1, which means
	/// owned.
	/// </summary>
	public void videoWatched()
	{
		GameManager.setWatchTime(WatchVideoDelayAI.instanse.timerId);
		int shopDog = PlayerPrefs.GetInt("dog_"+currentDog);
		shopDog--;
		PlayerPrefs.SetInt("dog_"+currentDog, shopDog);
		PlayerPrefs.Save();
		
		loadDogInformation(currentDog);
	}
	public void watchToUnlock()
	{
		UnityAdsAI.instanse.ShowAd("dogShop", string.Empty);
	}
	public void onBack()
	{
		Application.LoadLevel(0);
	}
	public void onLeft()
	{
		currentDog--;
		if (currentDog < 1)
		{
			currentDog = 1;
		}
		else
		{
			switchToPosition(currentDog);
		}
	}
	/// <summary>
	/// Each character sits 2 units apart, so character 3 moves the container to x = -4. The view
	/// reloads only after the 0.2-second slide.
	/// </summary>
	public void switchToPosition(int i)
	{
		LeanTween.moveLocalX(dogCont.gameObject, - (i * 2 - 2), 0.2f)
			.setOnComplete(()=>
			{ 
			loadDogInformation(i);
		} );
	}
	/// <summary>
	/// The price is indexed by character number minus one, so the array needs at least maxDogs
	/// entries.
	/// </summary>
	public int[] prices;
	public void onBuy()
	{
		// If the coins fall short, nothing changes.
		int coins = PlayerPrefs.GetInt("coins");
		if (coins >= prices[currentDog - 1])
		{
			coins -= prices[currentDog - 1];
			PlayerPrefs.SetInt("coins",coins);
			
			PlayerPrefs.SetInt("dog_"+currentDog,1);
			PlayerPrefs.Save();
			updateCoins();

			loadDogInformation(currentDog);
			
		}
	}
	public void onSelect()
	{
		PlayerPrefs.SetInt("dog",currentDog);
		PlayerPrefs.Save();
		loadDogInformation(currentDog);
	}
	/// <summary>
	/// Character 1 and any other number outside 2 to 5 keep an ad count of 0.
	/// </summary>
	private void loadDogInformation(int j)
	{
		WatchVideoDelayAI.instanse.timerId = "dog"+j.ToString();
		
		int watchAmount = 0;
		
		if (j == 2)
		{
			watchAmount = set.watchToUnlockDog2;
		}
		if (j == 3)
		{
			watchAmount = set.watchToUnlockDog3;
		}
		if (j == 4)
		{
			watchAmount = set.watchToUnlockDog4;
		}
		if (j == 5)
		{
			watchAmount = set.watchToUnlockDog5;
		}
		int activeDog = PlayerPrefs.GetInt("dog");
		
		
		int shopDog = PlayerPrefs.GetInt("dog_"+j.ToString());
		// A character not yet owned starts its ad countdown at count + 1, so the ads unlock it.
		if (shopDog == 0 && watchAmount > 0)
		{
			shopDog = watchAmount + 1;
			PlayerPrefs.SetInt("dog_"+j.ToString(), shopDog);
			PlayerPrefs.Save();
		}
		
		int rate = PlayerPrefs.GetInt("rate");

		bool watchPromtShowed = (shopDog > 1);
		
		if (watchPromtShowed)
		{
			watchObject.SetActive(true);
			
			if (shopDog > watchAmount)
			{
				watchLeftlabel.text = "Watch " + (shopDog - 1).ToString() + " Ads to unlock this character"; 
			}
			else
			{
				watchLeftlabel.text = "Watch remaining " + (shopDog - 1).ToString() + " Ads to unlock this character";
			}
			watchLeftlabel.Commit();
		}
		else
		{
			watchObject.SetActive(false);
		}
		
		buyBtn.SetActive(false);
		selectBtn.SetActive(false);
		selected.SetActive(false);
		
		
		rateObject.SetActive(false);
		if (shopDog == 1)
		{
			if (activeDog == j)
			{
				selected.SetActive(true);
			}
			else
			{
				selectBtn.SetActive(true);
			}
		}
		else
		{
			
			// For a character the player does not own, the rate prompt takes the place of the
			// watch prompt when allowed. The buy button shows either way.
			if (canShowRate && rate == 0 && GameManager.deltaTimeFromSettingDate())
			{
				rateObject.SetActive(true);
				watchObject.SetActive(false);

			}
			else
			{
				rateObject.SetActive(false);
				watchObject.SetActive(watchPromtShowed);
			}

			buyBtn.SetActive(true);
			priceLabel.text = prices[j - 1].ToString();
			priceLabel.Commit();
		}
	}
}
