/*
 * Scales every child particle system once at Start, then clears and replays each one so the new
 * values apply. Size and speed are multiplied by multiplier, and lifetime by the value halfway to
 * 1, so multiplier 2 gives ×1.5.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


namespace UnityStandardAssets.Effects
{
	public class ParticleSystemMultiplier : MonoBehaviour {

		public float multiplier = 1f;


		void Start ()
		{
			var systems = GetComponentsInChildren<ParticleSystem>();
			foreach (ParticleSystem system in systems)
			{
				system.startSize *= multiplier;
				system.startSpeed *= multiplier;
				system.startLifetime *= Mathf.Lerp(multiplier, 1, 0.5f);
				system.Clear ();
				system.Play ();
			}
		}
	}
}
