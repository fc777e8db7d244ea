// Stand-in for Unity's Camera (not Unity): an orthographic world-to-screen mapping around the camera's position; draws nothing.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f; // half the view's height in world units
        public float depth;
        public RenderTexture targetTexture;

        // The first live, active, enabled camera tagged "MainCamera", looked up on each call.
        public static Camera main
        {
            get
            {
                foreach (Camera cam in Object.FindObjectsOfType<Camera>())
                {
                    if (cam.isActiveAndEnabled && cam.CompareTag("MainCamera")) return cam;
                }
                return null;
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 cam = transform.position;
            return new Vector3(
                (world.x - cam.x) / (2f * orthographicSize * aspect) * Screen.width + Screen.width / 2f,
                (world.y - cam.y) / (2f * orthographicSize) * Screen.height + Screen.height / 2f,
                world.z - cam.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 cam = transform.position;
            return new Vector3(
                (screen.x - Screen.width / 2f) / Screen.width * (2f * orthographicSize * aspect) + cam.x,
                (screen.y - Screen.height / 2f) / Screen.height * (2f * orthographicSize) + cam.y,
                cam.z + screen.z);
        }

        // Whether a world point lies inside the view.
        internal bool Sees(Vector3 world)
        {
            Vector3 cam = transform.position;
            return Mathf.Abs(world.x - cam.x) <= orthographicSize * aspect
                && Mathf.Abs(world.y - cam.y) <= orthographicSize;
        }

        // There are no pixels to draw, into the screen or into targetTexture.
        public void Render()
        {
        }
    }
}
