/*
 * Keeps its object alive across scene loads, and adds an editor context-menu command that deletes
 * every object named "Tree".
 */
using UnityEngine;

public class Dontde : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    [ContextMenu("fgfgd")]
    void DestroyAllTrees()
    {
        // Find returns one match at a time, so the loop repeats until none remain.
        while (GameObject.Find("Tree") != null)
        {
            DestroyImmediate(GameObject.Find("Tree"));
        }
    }
}
