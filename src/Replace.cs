/*
 * On Awake, places an instance of replaceObj at this object's position and rotation under the same
 * parent, then destroys this object.
 */
using UnityEngine;

public class Replace : MonoBehaviour {
   public GameObject replaceObj;

	// Use this for initialization
    void Awake()
    {
        GameObject go = Instantiate(replaceObj, transform.position, transform.rotation);
        go.transform.parent = transform.parent;
        Destroy(gameObject);
    }
}
