/*
 * Sets a random starting rotation once in Awake, drawing each Euler angle between min and max; the
 * defaults turn the object only around Y.
 */
using UnityEngine;

public class CFX_Demo_RandomDir : MonoBehaviour 
{
	public Vector3 min = new Vector3(0.0f, 0.0f, 0.0f);
	public Vector3 max = new Vector3(0.0f, 360.0f, 0.0f);
	
	
    void Awake()
    {
        transform.eulerAngles = new Vector3(Random.Range(min.x, max.x), Random.Range(min.y, max.y), Random.Range(min.z, max.z));
    }
	
}
