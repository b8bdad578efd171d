// Stand-in for the Unity engine: an orthographic Camera looking down the z axis (no rotation).
namespace UnityEngine
{
    public partial class Camera : Behaviour
    {
        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize = 5f;

        /// <summary>The first enabled Camera on an active object in the live scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject root in EngineHost.Roots)
                    foreach (Camera cam in root.GetComponentsInChildren<Camera>())
                        if (cam.isActiveAndEnabled) return cam;
                return null;
            }
        }

        /// <summary>Screen pixels (origin bottom left) to world units; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                               eye.y + (position.y - Screen.height / 2f) * unitsPerPixel,
                               eye.z + position.z);
        }

        /// <summary>The inverse, for the engine's input delivery (it sets Input.mousePosition).</summary>
        internal Vector3 WorldToScreenPoint(Vector3 position)
        {
            float pixelsPerUnit = Screen.height / (2f * orthographicSize);
            Vector3 eye = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - eye.x) * pixelsPerUnit,
                               Screen.height / 2f + (position.y - eye.y) * pixelsPerUnit,
                               position.z - eye.z);
        }
    }
}
