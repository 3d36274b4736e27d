// Stand-in for ImageEffectBase of Unity's Standard Assets (legacy image effects); not that
// package. It makes the effect's material from its shader the first time it is asked for.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material m_Material;

    protected Material material
    {
        get
        {
            if (m_Material == null) m_Material = new Material(shader);
            return m_Material;
        }
    }
}
