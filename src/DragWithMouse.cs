/*
 * Lets the player drag this object with the mouse. It stays at its screen depth, and the grab
 * point follows the cursor.
 */
using UnityEngine;

public class DragWithMouse : MonoBehaviour
{

    Vector3 screenPoint;

    Vector3 offset;
    public bool IsDragable = true;
    void OnMouseDown()
    {
        if (IsDragable)
        {
            screenPoint = Camera.main.WorldToScreenPoint(
                gameObject.transform.position);

            // The offset keeps the object from jumping so that its centre sits under the cursor
            // when the drag begins.
            offset = gameObject.transform.position - Camera.main
                .ScreenToWorldPoint(new Vector3(Input.mousePosition.x,
                    Input.mousePosition.y,
                    screenPoint.z));
        }
    }

    void OnMouseDrag()
    {
        if (IsDragable)
        {
            // Reuses the depth saved at press, so the object moves on a plane facing the camera.
            Vector3 curScreenPoint = new Vector3(Input.mousePosition.x,
                Input.mousePosition.y,
                screenPoint.z);

            Vector3 curPosition = Camera.main
                .ScreenToWorldPoint(curScreenPoint) + offset;

            transform.position = curPosition;
        }
    }

}
