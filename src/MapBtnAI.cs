/*
 * Handles one map button per level. It is unlocked when LevelNumber is no more than MapAI's
 * currLevel, and then shows the stars saved for that level. Pressing an unlocked button stores its
 * mission type, target and number in GameManager's statics, then fades and loads Track1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapBtnAI : MonoBehaviour {
    public GameManager.MissionType typeMission;
    public int LevelNumber = 1;
    public int target = 1;
    public GameObject[] stars;
    public GameObject[] BacksStars;
    public tk2dTextMesh label;
    public GameObject locked;
    private bool isLocked;

    void Start() {
        foreach (GameObject go in stars) {
            go.SetActive(false);
        }
        // MapAI.instanse and currLevel are set in MapAI.Awake, which runs before this Start.
        if (LevelNumber <= MapAI.instanse.currLevel) {
            isLocked = false;
            label.text = LevelNumber.ToString();
            locked.SetActive(false);
            // The saved star count, at most 3 as LevelCompleteAI writes it, must not exceed
            // stars.Length.
            for (int i = 0; i < PlayerPrefs.GetInt("stars_" + LevelNumber.ToString()); i++) {
                stars[i].SetActive(true);                
            }
        } else {
            isLocked = true;
            locked.SetActive(true);
            label.gameObject.SetActive(false);
            foreach (GameObject go in BacksStars) {
                go.SetActive(false);
            }           
        }
    }

    public void onPressLevel() {
        if (!isLocked) {
            // Static fields outlive the scene load, carrying the chosen level into Track1.
            GameManager.offType = typeMission;
            GameManager.maxValue = target;
            GameManager.currentLevel = LevelNumber;
            StartCoroutine(loadLevel("Track1"));
        }
    }

    public IEnumerator loadLevel(string nameScene) {
        Fader.Instance.FadeIn(0.5f);
        yield return new WaitForSeconds(1.5f);
        Application.LoadLevel(nameScene);
    }
}
