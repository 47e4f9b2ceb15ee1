// Stand-in for 2D Toolkit's text label (tk2dTextMesh): the console is the screen, so Commit prints
// the label's object name and text, and its colour when that is not white.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
    public string text = "";
    public Color color = Color.white;

    public void Commit() => Debug.Log(name + ": " + text + (color.Equals(Color.white) ? "" : " " + color));
    public void ForceBuild() { }
}
