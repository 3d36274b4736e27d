// Stand-in for UnityEngine.Camera (Unity's engine module); not that library. It renders nothing:
// it holds its clip planes and per-layer cull distances.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_FarClipPlane = 1000f;
        float[] cullDistances = new float[32];

        // The first enabled camera, on an active object, tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in Host.FindAll(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        public float farClipPlane { get { return m_FarClipPlane; } set { m_FarClipPlane = value; } }

        // One distance per layer (32); 0 means the far clip plane.
        public float[] layerCullDistances
        {
            get { return (float[])cullDistances.Clone(); }
            set
            {
                if (value == null || value.Length != 32)
                {
                    Debug.LogError("Array needs to contain exactly 32 floats for layerCullDistances.");
                    return;
                }
                cullDistances = (float[])value.Clone();
            }
        }

        // Nothing is drawn, so the cubemap's faces stay as they are.
        public bool RenderToCubemap(Cubemap cubemap, int faceMask) { return true; }
    }
}
