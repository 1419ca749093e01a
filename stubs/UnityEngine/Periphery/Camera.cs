// Stand-in for the Unity engine (UnityEngine): Camera and Screen. Written from the game's callers.
// The screen is 1280x720; a camera maps points through its transform (position and rotation) with an
// orthographic or perspective projection. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280x720 here whatever the display, where Unity reports the size of the actual
        /// screen or window.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        float m_Aspect = -1f;

        public float aspect { get => m_Aspect > 0f ? m_Aspect : (float)pixelWidth / pixelHeight; set => m_Aspect = value; }
        public Rect pixelRect
        {
            get => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
            set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
        }
        public int pixelWidth => (int)(rect.width * Screen.width);
        public int pixelHeight => (int)(rect.height * Screen.height);

        static List<Camera> Enabled()
        {
            var list = new List<Camera>();
            foreach (Camera c in Object.FindObjectsOfType<Camera>())
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
            return list;
        }

        // The first enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            // Falls back to the first enabled camera when none is tagged MainCamera, where Unity
            // gives null.
            get
            {
                List<Camera> list = Enabled();
                foreach (Camera c in list) if (c.gameObject.tag == "MainCamera") return c;
                return list.Count > 0 ? list[0] : null;
            }
        }

        float HalfHeight(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float hy = HalfHeight(v.z), hx = hy * aspect;
            return new Vector3((v.x / hx + 1f) * 0.5f, (v.y / hy + 1f) * 0.5f, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float hy = HalfHeight(v.z), hx = hy * aspect;
            return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * hx, (v.y * 2f - 1f) * hy, v.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 v)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s)
        {
            Rect r = pixelRect;
            return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));

        public Ray ViewportPointToRay(Vector3 v)
        {
            Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            return new Ray(o, orthographic ? transform.rotation * Vector3.forward : o - transform.position);
        }
        public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
    }
}
