/*
 * Lets the player drag this object with the mouse while keeping it inside the world limits, and
 * mirrors its position onto a UI transform. OnMouseDown records the grab offset so the object does
 * not jump to the cursor. OnMouseDrag then moves it by the cursor's change since the previous drag
 * event, clamping each axis.
 */
using UnityEngine;

public class SubMoveControl : MonoBehaviour
{
    private Vector3 mousePostion;
    private Vector3 unitOffset;    //位移量距离
    private Transform selfTransform;
    public Transform visibleTransform;

    private void Awake()
    {
        selfTransform = base.transform;
    }

    /// <summary>
    /// After these steps mousePostion equals the object's position, which is the reference point
    /// for the first drag delta.
    /// </summary>
    private void OnMouseDown()
    {
        mousePostion = (Vector3)(Vector2)MainLogic.instance.PointScreenToWorld(Input.mousePosition);
        // The grab offset is subtracted from every later cursor point, so the object keeps the
        // same spot under the cursor.
        unitOffset = mousePostion - selfTransform.position;
        mousePostion = mousePostion - unitOffset;
    }

    private bool IsInScreen(Vector3 pos)
    {
        float imageWidth = 0.5f;
        float imageHeight = 0.5f;
        float screenInWorldWidth = Global.Instance.limitRight - imageWidth;
        float screenInWorldHeight = Global.Instance.limitTop - imageHeight;
        if (pos.x <= screenInWorldWidth && pos.x >= -screenInWorldWidth && pos.y <= screenInWorldHeight && pos.y >= -screenInWorldHeight)
        {
            return true;
        }

        return false;
    }

    private void OnMouseDrag()
    {
        Vector3 mouseMovePosition = (Vector3)(Vector2)MainLogic.instance.PointScreenToWorld(Input.mousePosition);
        mouseMovePosition = mouseMovePosition - unitOffset;

        Vector3 offsetVector = new Vector3();
        offsetVector = mouseMovePosition - mousePostion;
        offsetVector.z = 0;

        // Half-size margins keep the whole image inside the limits. With limitRight 5, x stays
        // between -4.5 and 4.5.
        float imageWidth = 0.5f;
        float imageHeight = 0.5f;
        float screenInWorldWidth = Global.Instance.limitRight - imageWidth;
        float screenInWorldHeight = Global.Instance.limitTop - imageHeight;

        Vector3 goodPos = selfTransform.position;
        // When the cursor target or the object is past an edge, that axis stops following the drag
        // and snaps to the edge. The x and y axes are checked separately.
        if (mouseMovePosition.x > screenInWorldWidth || selfTransform.position.x > screenInWorldWidth)
        {
            offsetVector.x = 0;
            goodPos.x = screenInWorldWidth;
        }
        else if (mouseMovePosition.x < -screenInWorldWidth || selfTransform.position.x < -screenInWorldWidth)
        {
            offsetVector.x = 0;
            goodPos.x = -screenInWorldWidth;
        }

        if (mouseMovePosition.y > screenInWorldHeight || selfTransform.position.y > screenInWorldHeight)
        {
            offsetVector.y = 0;
            goodPos.y = screenInWorldHeight;
        }
        else if (mouseMovePosition.y < -screenInWorldHeight || selfTransform.position.y < -screenInWorldHeight)
        {
            offsetVector.y = 0;
            goodPos.y = -screenInWorldHeight;
        }

        // Inside the bounds this is the current position plus the cursor's move; at an edge that
        // axis holds the edge value.
        goodPos += offsetVector;

        selfTransform.position = goodPos;
        // visibleTransform follows in UI space, converted from the new world position.
        visibleTransform.position = MainLogic.instance.PointWorldToUI(selfTransform.position);
        // Stored as the reference for the next drag event's delta.
        mousePostion = mouseMovePosition;
    }
}
