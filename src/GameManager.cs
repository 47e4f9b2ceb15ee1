using UnityEngine;
using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Runs one level: lives, coins and distance, deaths and game over, the boss rounds, the camera
/// positions and the level-complete panel. The map hands the mission in through the static fields.
/// </summary>
public class GameManager : MonoBehaviour {
    public enum MissionType { AvoidBoss, DestroyObstacles, PowerUps }

    public static MissionType offType;
    public static int maxValue;
    public static int currentLevel;
    public static GameManager instanse;

    public Transform hero;
    public MissionType mType;
    public int currentLifes;
    public int coinNumber;
    public int distanseNumber;
    public tk2dTextMesh coinsLabel;
    public tk2dTextMesh distanseLabel;
    public tk2dTextMesh lifesLabel;
    public GameObject gameGUI;
    public GameObject levelComplete;
    public GameObject boss;
    public CameraShake cameraShake;
    /// <summary>
    /// The point that CameraMotion follows, moved between the game, rocket and finish points.
    /// </summary>
    public Transform cameraAnchor;
    public Transform gamePosition;
    public Transform rocketPosition;
    public Transform finnishPosition;
    public float bossDelay = 3F;
    public float getUpDelay = 1.5F;

    void Awake() {
        instanse = this;
        mType = offType;
        // Two lives, and one more for each level of the health upgrade.
        currentLifes = 2 + PlayerPrefs.GetInt("health");
    }

    void Start() {
        Fader.Instance.FadeOut(1F);
        HeroAI.instanse.startRun();
        if (mType == MissionType.AvoidBoss) {
            StartCoroutine(onBossTime());
        }
    }

    public void addCoins() {
        coinNumber++;
        coinsLabel.text = coinNumber.ToString();
        coinsLabel.Commit();
    }

    public void addDistanse() {
        distanseNumber++;
        distanseLabel.text = distanseNumber.ToString();
        distanseLabel.Commit();
    }

    public void addLifes() {
        currentLifes++;
        showLifes();
    }

    private void showLifes() {
        lifesLabel.text = currentLifes.ToString();
        lifesLabel.Commit();
    }

    /// <summary>
    /// Called on each death: with lives left one is taken and the hero gets up, with none the run
    /// ends, its coins are banked and the map loads.
    /// </summary>
    public void checkGameOver() {
        PlayerPrefs.SetInt("death", PlayerPrefs.GetInt("death") + 1);
        PlayerPrefs.Save();
        if (currentLifes > 0) {
            currentLifes--;
            showLifes();
            StartCoroutine(onGetUp());
        } else {
            HeroAI.instanse.stopCheckDistanse();
            saveCoins();
            StartCoroutine(loadLevel("map"));
        }
    }

    public IEnumerator onGetUp() {
        yield return new WaitForSeconds(getUpDelay);
        HeroAI.instanse.onGetUp();
    }

    public IEnumerator loadLevel(string nameScene) {
        Fader.Instance.FadeIn(1F);
        yield return new WaitForSeconds(1F);
        Application.LoadLevel(nameScene);
    }

    private void saveCoins() {
        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + coinNumber);
        PlayerPrefs.Save();
    }

    public IEnumerator onLevelComplete() {
        HeroAI.instanse.stopCheckDistanse();
        saveCoins();
        yield return new WaitForSeconds(2F);
        gameGUI.SetActive(false);
        levelComplete.SetActive(true);
    }

    public IEnumerator onBossTime() {
        yield return new WaitForSeconds(bossDelay);
        RoadsAI.instance.isBossTime = true;
        boss.SetActive(true);
        boss.SendMessage("onSetup");
    }

    public void showGameGUI() {
        gameGUI.SetActive(true);
    }

    public void onShake() {
        cameraShake.DoShake();
    }

    /// <summary>
    /// Places the coin pack ahead on the rocket's flight path, every coin in it back in place.
    /// </summary>
    public void setupFlyMonetPack() {
        GameObject pack = HeroAI.instanse.monetPack;
        pack.transform.position = new Vector3(hero.position.x, 10F, hero.position.z + 10F);
        pack.SetActive(true);
        foreach (Transform coin in pack.transform) {
            coin.gameObject.SetActive(true);
        }
    }

    public void hideFlyMonetPack() {
        HeroAI.instanse.monetPack.SetActive(false);
    }

    public void moveCameraToGamePosition(float time) {
        LeanTween.moveLocal(cameraAnchor.gameObject, gamePosition.localPosition, time);
    }

    public void moveCameraToRocketPosition(float time) {
        LeanTween.moveLocal(cameraAnchor.gameObject, rocketPosition.localPosition, time);
    }

    public void moveCameraToFinnishPosition(float time) {
        LeanTween.moveLocal(cameraAnchor.gameObject, finnishPosition.localPosition, time);
    }

    /// <summary>
    /// Saves now under id, the time a video was last watched for that timer.
    /// </summary>
    public static void setWatchTime(string id) {
        PlayerPrefs.SetString(id, DateTime.Now.ToBinary().ToString());
        PlayerPrefs.Save();
    }

    /// <summary>
    /// True once now is past the setting's rateDate.
    /// </summary>
    public static bool deltaTimeFromSettingDate() {
        GameSetting settings = (GameSetting)Resources.Load("setting", typeof(GameSetting));
        return DateTime.Now > DateTime.Parse(settings.rateDate, CultureInfo.InvariantCulture);
    }
}
