// Stand-in for the Unity engine: Camera with an orthographic screen <-> world mapping.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 1;

        // The first live, enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera") return c;
                }
                return null;
            }
        }

        // orthographicSize world units span half the screen's height; z is the distance from the camera.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = orthographicSize / (Screen.height / 2f);
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * k, c.y + (p.y - Screen.height / 2f) * k, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float k = (Screen.height / 2f) / orthographicSize;
            Vector3 c = transform.position;
            return new Vector3(Screen.width / 2f + (p.x - c.x) * k, Screen.height / 2f + (p.y - c.y) * k, p.z - c.z);
        }
    }
}
