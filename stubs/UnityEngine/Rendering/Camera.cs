// Stand-in for Unity's UnityEngine.Camera: an orthographic camera for screen/world conversion; no rendering.
using UnityEngine.StandIn;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        [SerializeField] bool m_Orthographic = true;

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }
        public bool orthographic { get { return m_Orthographic; } set { m_Orthographic = value; } }
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The first live, enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                if (IsMain(s_Main)) return s_Main;
                s_Main = null;
                foreach (Camera c in Engine.Live<Camera>()) if (IsMain(c)) return s_Main = c;
                return null;
            }
        }
        static Camera s_Main;
        static bool IsMain(Camera c) { return c != null && c.enabled && c.gameObject.LiveActive && c.gameObject.CompareTag("MainCamera"); }

        // Screen pixels (0,0 bottom-left) and z = distance in front of the camera, orthographic.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = m_OrthographicSize, w = h * aspect;
            var local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
            return transform.position + transform.rotation * local;
        }
    }
}
