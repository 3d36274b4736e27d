/*
 * Collects every particle system under this object once at Start, and Extinguish turns off
 * emission on each so that no new particles spawn while live ones finish out.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


namespace UnityStandardAssets.Effects
{
    public class ExtinguishableParticleSystem : MonoBehaviour
    {
        public float multiplier = 1f;

        private ParticleSystem[] m_Systems;

        // Start is called just before any of the
        // Update methods is called the first time.
        void Start()
        {
           // Includes this object's own ParticleSystem as well as its descendants; systems added
           // after Start are never extinguished.
           m_Systems = GetComponentsInChildren<ParticleSystem>();
        }


        public void Extinguish()
        {
            foreach (var system in m_Systems)
            {
                system.enableEmission = false;
            }
        }
    }
}
