/*
 * Runs the level-select map. It makes sure the saved curLevel is at least 1, shows it, fades in
 * and slowly turns the 3D camera. Play presses the button of the current level, and Back loads the
 * menu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapAI : MonoBehaviour {

    public static MapAI instanse;
    public Transform Camera3D;
    public int currLevel;
    public tk2dTextMesh curLevelLabel;

    void Awake() {
        instanse = this;
        // An unset key reads as 0, so the first launch starts at level 1.
        if (PlayerPrefs.GetInt("curLevel") == 0) {
                PlayerPrefs.SetInt("curLevel", 1);
                PlayerPrefs.Save();
        }
        currLevel = PlayerPrefs.GetInt("curLevel");     
        curLevelLabel.text = "Current Level " + currLevel.ToString();
        curLevelLabel.Commit();
    }

	void Start () {
	    Fader.Instance.FadeOut(2F);
	}
	
	void Update () {
        Camera3D.Rotate(new Vector3(10 * Time.deltaTime, 40 * Time.deltaTime, 0));
	}
    public void onPlay() {
        // Needs a GameObject named "Btn" followed by the level number with a MapBtnAI on it.
        GameObject go = GameObject.Find("Btn" + currLevel.ToString());
        MapBtnAI mapBtn = go.GetComponent<MapBtnAI>();
        mapBtn.onPressLevel();
    } 

    public void onBack() {
        StartCoroutine(loadLevel("menu"));
    }

    public IEnumerator loadLevel(string nameScene) {
        Fader.Instance.FadeIn(0.5f);
        yield return new WaitForSeconds(1.3f);
        Application.LoadLevel(nameScene);
    }
}
