/*
 * Hides every hand-held object, then shows one picked at random with a pesent-in-100 chance; it
 * runs at start and from the context menu.
 */
using UnityEngine;

public class RandomObjectInHand : MonoBehaviour {

    public GameObject[] inHandObjects;

    public int pesent = 50;


    // Use this for initialization
    void Start () {
        ChangeObject();
    }

    [ContextMenu("ChangeObject")]
    public void ChangeObject()
    {
        
        for (int i = 0; i < inHandObjects.Length; i++)
        {
            inHandObjects[i].SetActive(false);
        }

        if(UnityEngine.Random.Range(0, 100) < pesent) inHandObjects[UnityEngine.Random.Range(0, inHandObjects.Length)].SetActive(true);
    }
  
}
