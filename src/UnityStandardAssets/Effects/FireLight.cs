/*
 * Makes a fire's light flicker. While burning, each frame sets intensity and a small wobble around
 * one unit up from Perlin noise over time. A random per-instance seed keeps separate fires from
 * pulsing in step, and Extinguish stops both the wobble and the light.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


namespace UnityStandardAssets.Effects
{
    public class FireLight : MonoBehaviour
    {
        private float m_Rnd;
        private bool m_Burning = true;
		private Light m_Light;


        // Use this for initialization
        private void Start()
        {
            m_Rnd = Random.value*100;
            m_Light = GetComponent<Light> ();
        }


        // Update is called once per frame
        private void Update ()
        {
            if (m_Burning)
            {
                // PerlinNoise returns roughly 0 to 1, so intensity stays near 0 to 2.
                m_Light.intensity = 2*Mathf.PerlinNoise (
                    m_Rnd + Time.time, m_Rnd + 1 + Time.time*1);

                const float multiplier = 1f;
                var speed = Time.time * 2 * multiplier;
                var height = 1f;
                // Each axis samples the noise at its own offset and subtracts 0.5, giving a shift
                // of about ±0.5 scaled by height.
                float xShift = (Mathf.PerlinNoise (m_Rnd + speed,
                                                 m_Rnd + 1 + speed) - 0.5f);
                float yShift = (Mathf.PerlinNoise (m_Rnd + 2 + speed,
                                                 m_Rnd + 3 + speed) - 0.5f);
                float zShift = (Mathf.PerlinNoise (m_Rnd + 4 + speed,
                                                 m_Rnd + 5 + speed) - 0.5f);

                transform.localPosition = Vector3.up + new Vector3 (xShift, yShift, zShift) * height;
            }
        }


        public void Extinguish()
        {
            m_Burning = false;
            m_Light.enabled = false;
        }
    }
}
