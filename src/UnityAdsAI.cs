using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded ad and, when it is watched to the end, rewards the place that asked for it.
/// </summary>
public class UnityAdsAI : MonoBehaviour {
    public static UnityAdsAI instanse;
    private string place;

    void Awake() {
        instanse = this;
    }

    public void ShowAd(string place, string zoneId) {
        this.place = place;
        if (string.IsNullOrEmpty(zoneId)) {
            zoneId = null;
        }
        ShowOptions options = new ShowOptions();
        options.resultCallback = AdCallbackhandler;
        if (Advertisement.IsReady(zoneId)) {
            AudioListener.volume = 0;
            Advertisement.Show(zoneId, options);
        }
    }

    void AdCallbackhandler(ShowResult result) {
        if (result == ShowResult.Finished && place == "dogShop") {
            DogShopAI.instanse.videoWatched();
        }
        AudioListener.volume = 1;
    }
}
