// Stand-in for UnityEngine.Light, LightShadows, RenderSettings and Projector (Unity's engine
// module); not that library. They hold the lighting values the scripts set; nothing is lit.
using System;

namespace UnityEngine
{
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public class Light : Behaviour
    {
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] float m_Intensity = 1f;
        [SerializeField] LightShadows m_Shadows = LightShadows.None;
        [SerializeField] float m_ShadowStrength = 1f;

        public Color color { get { return m_Color; } set { m_Color = value; } }
        public float intensity { get { return m_Intensity; } set { m_Intensity = value; } }
        public LightShadows shadows { get { return m_Shadows; } set { m_Shadows = value; } }
        public float shadowStrength { get { return m_ShadowStrength; } set { m_ShadowStrength = value; } }
    }

    public class Projector : Behaviour
    {
    }

    // The scene's lighting settings; Host.Reset puts back the defaults.
    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Color ambientSkyColor { get; set; }
        public static float ambientIntensity { get; set; }
        public static Cubemap customReflection { get; set; }

        static RenderSettings()
        {
            Defaults();
            Host.Resetting += Defaults;
        }

        static void Defaults()
        {
            skybox = null;
            ambientSkyColor = new Color(0.212f, 0.227f, 0.259f, 1f);
            ambientIntensity = 1f;
            customReflection = null;
        }
    }
}
