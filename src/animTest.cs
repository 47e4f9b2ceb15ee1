/*
 * Cross-fades one Animation between the eight clips named in its string fields. In Track1 this is
 * the same Animation that HeroAI.animObject holds, on the hero model.
 */
using UnityEngine;

/// <summary>
/// Plays the hero's clips: each onX cross-fades its clip on anim.
/// </summary>
public class animTest : MonoBehaviour {
    public static animTest instanse;
    public Animation anim;
    public string flyAnim = "fly";
    public string runAnim = "run";
    public string rollAnim = "roll";
    public string jumpAnim = "jump";
    public string wheelRightAnim = "wheelRight";
    public string wheelLeftAnim = "wheelLeft";
    public string flipAnim = "flip";
    public string deadAnim = "dead";

    void Awake() {
        instanse = this;
    }

    /// <summary>
    /// CrossFade blends from the clip now playing into the named one over Unity's default 0.3
    /// seconds.
    /// </summary>
    public void onFly() { anim.CrossFade(flyAnim); }
    public void onRunning() { anim.CrossFade(runAnim); }
    public void onRoll() { anim.CrossFade(rollAnim); }
    public void onJump() { anim.CrossFade(jumpAnim); }
    public void onWheelRight() { anim.CrossFade(wheelRightAnim); }
    public void onWheelLeft() { anim.CrossFade(wheelLeftAnim); }
    public void onFlip() { anim.CrossFade(flipAnim); }
    public void onDead() { anim.CrossFade(deadAnim); }
}
