/*
 * Adds mission progress, shows it as "progress/max" on a label, and once it reaches
 * GameManager.maxValue moves the finish ahead of the hero and turns it on; other code adds
 * progress through the static instance.
 */
using UnityEngine;

/// <summary>
/// Counts the mission's progress; when it reaches GameManager.maxValue the finish is placed
/// distanseToFinish ahead of the hero.
/// </summary>
public class MissionControl : MonoBehaviour {
    public static MissionControl instanse;
    public tk2dTextMesh progressLabel;
    public GameObject finish;
    public float distanseToFinish = 15F;
    private int progress;

    void Awake() {
        instanse = this;
    }

    void Start() {
        showProgress();
    }

    public void updateProgress(int value) {
        progress += value;
        showProgress();
        // The finish check keeps it from moving again on later progress; with maxValue 3, hero z
        // 40 and progress 2+1, finish goes to z 55.
        if (progress >= GameManager.maxValue && !finish.activeSelf) {
            Vector3 pos = finish.transform.position;
            pos.z = GameManager.instanse.hero.position.z + distanseToFinish;
            finish.transform.position = pos;
            finish.SetActive(true);
        }
    }

    private void showProgress() {
        progressLabel.text = progress.ToString() + "/" + GameManager.maxValue.ToString();
        progressLabel.Commit();
    }
}
