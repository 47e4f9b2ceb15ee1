using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class BtnUpgrade : MonoBehaviour {
    public string upgradeTag;
    public GameObject[] activeTabs; 
    public tk2dTextMesh priceLabel;
    public GameObject upBtn;
    public bool loadForce = false;
    public int[] prices;

    private bool isLocked;
    private int currentUp;

    public GameObject watchBtn;
    public GameObject rateObj;
    public tk2dTextMesh watchLabels;
    public WatchVideoDelayAI watchControl;
    private GameSetting set;
    private int maxToWatch;

	// Use this for initialization
	void Start () {
        set = (GameSetting) Resources.Load("setting", typeof (GameSetting));
        maxToWatch = 0;
        if (upgradeTag == "magnet")
        {
            maxToWatch = set.watchToUnlockMagnet;
        }
        if (upgradeTag == "health")
        {
            maxToWatch = set.watchToUnlockHealth;
        }
        if (upgradeTag == "rocket")
        {
            maxToWatch = set.watchToUnlockRocket;
        }
        if (upgradeTag == "shield")
        {
            maxToWatch = set.watchToUnlockShield;
        }
        if (upgradeTag == "swipe")
        {
            maxToWatch = set.watchToUnlockSwipe;
        }
        if (upgradeTag == "speed")
        {
            maxToWatch = set.watchToUnlockSpeed;
        }
        if (upgradeTag == "Jump")
        {
            maxToWatch = set.watchToUnlockJump;
        }
	    Debug.Log("max to save=" + maxToWatch);
        if (loadForce)
        {
            loadUp();
        }
	}

    void OnEnable()
    {
        if (loadForce)
        {
            loadUp();
        }
    }

    public void loadUp()
    {
       int cur = PlayerPrefs.GetInt(this.upgradeTag);
       int leftToAdd = PlayerPrefs.GetInt(this.upgradeTag + "_lock");
        if (ShopAI.instanse.isUpgrade)
        {
            ShopAI.instanse.leftLabel.text = "Watch " + leftToAdd + " short Ads to Upgrate";
            ShopAI.instanse.leftLabel.Commit();
        }
        else
        {
            watchLabels.text = "Watch " + leftToAdd + " short Ads to Upgrate";
            watchLabels.Commit();   
        }
        currentUp = cur;
        foreach (GameObject ac in activeTabs)
        {
            ac.SetActive(false);
        }
        for (int i = 0; i < cur; i++)
        {
            activeTabs[i].SetActive(true);
        }

        if (cur >= 5)
        {
            upBtn.SetActive(false);
            ShopAI.instanse.watchObject.SetActive(false);
            if (watchBtn != null)
            {
                watchBtn.SetActive(false);
            }
            if (rateObj != null)
            {
                rateObj.SetActive(false);
            }
        }
        else
        {
            if (ShopAI.instanse.isUpgrade)
            {
                if (ShopAI.instanse.isRateAve())
                {
                    ShopAI.instanse.watchObject.SetActive(false);
                    rateObj.SetActive(true);
                }
                else
                {
                    ShopAI.instanse.watchObject.SetActive(true);
                    rateObj.SetActive(false);
                }

            }
            else
            {
                if (ShopAI.instanse.isRateAve())
                {
                    watchBtn.SetActive(false);
                    rateObj.SetActive(true);
                }
                else
                {
                    watchBtn.SetActive(true);
                    rateObj.SetActive(false);
                }
            }
            int coins = PlayerPrefs.GetInt("coins");
            if (prices[cur] <= coins)
            {
                priceLabel.color = Color.white;
                isLocked = false;
            }
            else
            {
                priceLabel.color = Color.red;
                isLocked = true;
            }
            priceLabel.ForceBuild();
            upBtn.SetActive(true);
            priceLabel.text = prices[cur].ToString();
            priceLabel.Commit();
        }
       
    }

    public void onUp()
    {
        if (!isLocked)
        {
            int coins = PlayerPrefs.GetInt("coins");
            coins -= prices[currentUp];
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.Save();
            ShopAI.instanse.setupCoins();
            if (ShopAI.instanse.isUpgrade)
            {
                PlayerPrefs.SetInt(this.upgradeTag + "_lock", maxToWatch);
                PlayerPrefs.Save();
            }
            else
            {
                PlayerPrefs.SetInt(this.upgradeTag + "_lock", maxToWatch);
                PlayerPrefs.Save();
            }
            currentUp++;
            PlayerPrefs.SetInt(this.upgradeTag, currentUp);
            PlayerPrefs.Save();
            loadUp();
        }
    }

    public void onVideoWatched()
    {
        if (watchControl != null)
        {
            GameManager.setWatchTime(watchControl.timerId);
        }
        int leftToAdd = PlayerPrefs.GetInt(this.upgradeTag + "_lock");
        leftToAdd--;
        if (leftToAdd <= 0)
        {
            Debug.Log("max to save=" + maxToWatch);
            PlayerPrefs.SetInt(this.upgradeTag + "_lock", maxToWatch);
            PlayerPrefs.Save();
            onFreeUp();
        }
        else
        {
            PlayerPrefs.SetInt(this.upgradeTag + "_lock", leftToAdd);
            PlayerPrefs.Save();
            loadUp();
        }
    }
#region Advertisement
    public void watchVideo()
    {
        string zoneId =  "";

#if UNITY_WP8
        zoneId = "video";
#endif

#if UNITY_IOS
        zoneId = "rewardedVideo";
#endif
#if UNITY_WEBPLAYER
        zoneId = "rewardedVideo";
#endif

        if (string.Equals(zoneId, System.String.Empty))
            zoneId = null;
        var options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;

        if (Advertisement.IsReady(zoneId))
        {
            AudioListener.volume = 0;
            Advertisement.Show(zoneId, options);
        }
    }

    void AdCallbackhandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                this.onVideoWatched();
                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                break;
        }
        AudioListener.volume = 1;
    }
#endregion
    public void onFreeUp()
    {
        currentUp++;
        PlayerPrefs.SetInt(this.upgradeTag, currentUp);
        PlayerPrefs.Save();
        loadUp();
    }
	// Update is called once per frame
	void Update () {
	
	}
}
