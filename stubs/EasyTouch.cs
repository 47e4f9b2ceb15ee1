// Stand-in for EasyTouch, the touch-gesture library: a mouse press, drag and release becomes a swipe
// in one of eight directions, reported through the static On_SwipeEnd event.
using System;
using UnityEngine;

public class Gesture {
    public EasyTouch.SwipeDirection swipe;
}

public class EasyTouch : MonoBehaviour {
    public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight }
    public delegate void SwipeEndHandler(Gesture gesture);
    public static event SwipeEndHandler On_SwipeEnd;
    public float minSwipeLength = 20;
    Vector3 pressed;

    void Update() {
        if (Input.GetMouseButtonDown(0)) pressed = Input.mousePosition;
        if (!Input.GetMouseButtonUp(0)) return;
        Vector3 d = Input.mousePosition - pressed;
        if (d.magnitude < minSwipeLength) return;
        // Eight sectors of 45 degrees, counter-clockwise from the right.
        int sector = (int)Math.Round(Math.Atan2(d.y, d.x) / (Math.PI / 4) + 8) % 8;
        SwipeDirection[] byAngle = { SwipeDirection.Right, SwipeDirection.UpRight, SwipeDirection.Up, SwipeDirection.UpLeft,
            SwipeDirection.Left, SwipeDirection.DownLeft, SwipeDirection.Down, SwipeDirection.DownRight };
        On_SwipeEnd?.Invoke(new Gesture { swipe = byAngle[sector] });
    }
}
