// Stand-in for UnityEngine.Camera (a perspective view: projection between world and screen points).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        float m_FieldOfView = 60;
        float m_NearClipPlane = 0.3f;

        // The first enabled camera on an active object.
        public static Camera main
        {
            get
            {
                foreach (Component c in Runtime.all)
                {
                    Camera cam = c as Camera;
                    if (cam != null && !cam.rtDestroyed && cam.rtEnabled && cam.gameObject.activeInHierarchy) return cam;
                }
                return null;
            }
        }

        // Vertical view angle in degrees.
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float nearClipPlane { get { return m_NearClipPlane; } }

        // Float in the engine of that era.
        public float pixelWidth { get { return Screen.width; } }
        public float pixelHeight { get { return Screen.height; } }

        // Half the view's height and width at distance 1.
        float HalfHeight { get { return (float)Math.Tan(m_FieldOfView * Mathf.Deg2Rad / 2); } }
        float HalfWidth { get { return HalfHeight * pixelWidth / pixelHeight; } }

        // Screen pixels (origin bottom left); z = distance in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Geometry.Inverse(transform.rotation) * (position - transform.position);
            float x = v.z == 0 ? 0 : v.x / (v.z * HalfWidth);
            float y = v.z == 0 ? 0 : v.y / (v.z * HalfHeight);
            return new Vector3((x + 1) / 2 * pixelWidth, (y + 1) / 2 * pixelHeight, v.z);
        }

        // The inverse: a screen point at z units in front of the camera to world space.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x / pixelWidth * 2 - 1) * HalfWidth * position.z;
            float y = (position.y / pixelHeight * 2 - 1) * HalfHeight * position.z;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }
    }
}
