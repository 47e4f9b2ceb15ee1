using UnityEngine;

/// <summary>
/// Upgrade shop screen. With isUpgrade one panel (leftLabel, watchObject) serves the upgrade on
/// show; otherwise each BtnUpgrade has its own.
/// </summary>
public class ShopAI : MonoBehaviour {
    public static ShopAI instanse;
    public bool isUpgrade;
    public tk2dTextMesh leftLabel;
    public GameObject watchObject;
    public tk2dTextMesh coinsLabel;
    private GameSetting set;

    void Awake() {
        instanse = this;
        set = (GameSetting)Resources.Load("setting", typeof(GameSetting));
    }

    void Start() {
        setupCoins();
    }

    public void setupCoins() {
        coinsLabel.text = PlayerPrefs.GetInt("coins").ToString();
        coinsLabel.Commit();
    }

    /// <summary>
    /// The rate prompt shows in place of the ads once enough deaths are counted, the player has not
    /// rated yet and the setting's date has passed.
    /// </summary>
    public bool isRateAve() {
        return PlayerPrefs.GetInt("death") >= set.showRateMeAfterDeath && PlayerPrefs.GetInt("rate") == 0
            && GameManager.deltaTimeFromSettingDate();
    }
}
