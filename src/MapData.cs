/*
 * One entry vector with its paired exit yaw angles and exit vectors.
 */
using UnityEngine;

[System.Serializable]
public class MapData{
     public Vector2 inMap;
    public float[] outRotate;
    public Vector2[] outMap;
}
