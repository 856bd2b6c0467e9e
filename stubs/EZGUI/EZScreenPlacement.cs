// Stand-in for the UI toolkit's EZScreenPlacement (places objects relative to an edge or the centre of the screen).
using System;
using UnityEngine;

public class EZScreenPlacement : MonoBehaviour
{
    public enum HORIZONTAL_ALIGN { SCREEN_RIGHT, SCREEN_CENTER }
    public enum VERTICAL_ALIGN { SCREEN_TOP, SCREEN_CENTER, SCREEN_BOTTOM }

    [Serializable]
    public class RelativeTo
    {
        public HORIZONTAL_ALIGN horizontal = HORIZONTAL_ALIGN.SCREEN_CENTER;
        public VERTICAL_ALIGN vertical = VERTICAL_ALIGN.SCREEN_CENTER;
    }

    public RelativeTo relativeTo = new RelativeTo();

    // The camera that draws the object (the main camera when unset).
    public Camera renderCamera;

    // screenPos is in pixels from the chosen edge or centre (y up); the result lies as far in
    // front of the camera as this object.
    public Vector3 ScreenPosToWorldPos(Vector3 screenPos)
    {
        float x = relativeTo.horizontal == HORIZONTAL_ALIGN.SCREEN_RIGHT ? Screen.width : Screen.width / 2f;
        float y = relativeTo.vertical == VERTICAL_ALIGN.SCREEN_TOP ? Screen.height
            : relativeTo.vertical == VERTICAL_ALIGN.SCREEN_BOTTOM ? 0 : Screen.height / 2f;
        Camera cam = renderCamera != null ? renderCamera : Camera.main;
        if (cam == null) return new Vector3(x + screenPos.x, y + screenPos.y, transform.position.z);
        float depth = Vector3.Dot(transform.position - cam.transform.position, cam.transform.rotation * new Vector3(0, 0, 1));
        return cam.ScreenToWorldPoint(new Vector3(x + screenPos.x, y + screenPos.y, depth));
    }
}
