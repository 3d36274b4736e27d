/*
 * Serializable holder of a skybox material, sky, water and light colors, light value and rain
 * flag.
 */
using System;
using UnityEngine;
[Serializable]
public class WeatherData
{
	public Material skipBox;
	public Color skyBoxColor;
	public Color skyColor;
    public Color waterColor;
    public Color lightColor;
    public float lightValue;
    public bool rain;
}
