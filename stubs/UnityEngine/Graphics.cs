// Stand-in for UnityEngine.Graphics and Gizmos (Unity's engine module); not that library. There is
// no GPU and no editor view: Blit copies nothing and gizmos are not drawn (their colour and matrix
// are kept, and Host.Reset puts them back).
namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static Matrix4x4 matrix { get; set; }

        static Gizmos()
        {
            Defaults();
            Host.Resetting += Defaults;
        }

        static void Defaults()
        {
            color = Color.white;
            matrix = Matrix4x4.identity;
        }

        public static void DrawLine(Vector3 from, Vector3 to) { }

        public static void DrawCube(Vector3 center, Vector3 size) { }

        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
