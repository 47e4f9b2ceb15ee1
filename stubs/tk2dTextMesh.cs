// Stand-in for 2D Toolkit's text label (tk2dTextMesh): the console is the screen, so a label prints
// its object name and text, and its colour when that is not white, on Commit or, for text set
// without one, at the end of the first frame it is on screen.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour {
    public Color color = Color.white;
    string _text = "";
    bool dirty;

    public string text {
        get => _text;
        set { _text = value; dirty = true; }
    }

    void LateUpdate() {
        if (dirty) Commit();
    }

    public void Commit() {
        dirty = false;
        Debug.Log(name + ": " + text + (color.Equals(Color.white) ? "" : " " + color));
    }

    public void ForceBuild() { }
}
