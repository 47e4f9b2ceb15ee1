/*
 * Runs on the level-complete screen. It scores 1 to 3 stars from GameManager's remaining lives,
 * keeps the best score for the level in PlayerPrefs, and unlocks the next level when the highest
 * unlocked one is cleared. It then animates the stars and shows the coin and distance counts. Its
 * buttons fade out and load another scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelCompleteAI : MonoBehaviour {

    public static LevelCompleteAI instanse;
    public GameObject[] stars;
    public GameObject shine1;
    public GameObject shine2;
    public tk2dTextMesh coinsLabel;
    public tk2dTextMesh distanseLabel; 
    
    void Awake() {
        instanse = this;
    }

	void Start () {
        StartCoroutine(onStartAnimate());
	}

    public IEnumerator onStartAnimate() {
        int curLevel = PlayerPrefs.GetInt("curLevel");
        // Lives plus one, capped at 3: 0 lives gives 1 star, 1 gives 2, and 2 or more give 3.
        int starsNum = GameManager.instanse.currentLifes + 1;
        if (starsNum > 3) {
            starsNum = 3;
        }
        int savedStars = PlayerPrefs.GetInt("stars_" + GameManager.currentLevel.ToString());
        if (starsNum > savedStars) {
            savedStars = starsNum;
        }
        PlayerPrefs.SetInt("stars_" + GameManager.currentLevel.ToString(), savedStars);
        PlayerPrefs.Save();
        // Only clearing the highest unlocked level advances curLevel; replaying earlier levels
        // leaves it as is.
        if (curLevel == GameManager.currentLevel) {
            curLevel++;
            PlayerPrefs.SetInt("curLevel", curLevel);
            PlayerPrefs.Save();
        }
        foreach (GameObject go in stars) {
            go.SetActive(false);
        }
        for (int i = 0; i < starsNum; i++) {
            // stars needs at least starsNum entries, up to 3.
            GameObject star = stars[i];
            star.SetActive(true);
            star.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            // Each star grows in 0.6 s after a staggered delay of 0.25, 0.5 or 0.75 s.
            LeanTween.scale(star, new Vector3(1f, 1f, 1f), 0.6f).setDelay((i + 1) * 0.25f).tweenType = LeanTweenType.easeSpring;            
        }
        coinsLabel.text = GameManager.instanse.coinNumber.ToString();
        distanseLabel.text = GameManager.instanse.distanseNumber.ToString();
        coinsLabel.Commit();
        distanseLabel.Commit();
        LeanTween.scale(shine1, new Vector3(1.5f, 1.5f, 1.5f), 2f).setLoopPingPong();
        LeanTween.scale(shine2, new Vector3(1.5f, 1.5f, 1.5f), 2f).setLoopPingPong();
        yield return new WaitForSeconds(1f);
    }

    public void onMap() {
        StartCoroutine(loadLevel("map"));
    }

    public void onRestart() {
        StartCoroutine(loadLevel(Application.loadedLevelName));
    }

    public void onMenu() {
        StartCoroutine(loadLevel("menu"));
    } 

    /// <summary>
    /// Starts a 1 s fade, waits for it, then loads the named scene.
    /// </summary>
    public IEnumerator loadLevel(string nameScene) {
        Fader.Instance.FadeIn(1f);
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(nameScene);
    }

    void Update() {
        // The two shines spin in opposite directions at different rates, while their scale pulses
        // ping-pong.
        shine1.transform.Rotate(new Vector3(0, 0, 145f * Time.deltaTime));
        shine2.transform.Rotate(new Vector3(0, 0, -75f * Time.deltaTime));
    }
	
}
