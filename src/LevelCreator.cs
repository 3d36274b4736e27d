/*
 * Builds a random level from pre-placed pieces through an Inspector context-menu command. It keeps
 * number random missions and one random final piece. It then moves the start point onto one
 * leftover mission and destroys every piece that was not kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelCreator : MonoBehaviour {

    public List<GameObject> missionlist;
    public List<GameObject> finallist;
    public Transform startpoint;
    public int number = 4;
	// Use this for initialization
	void Start () {

    }
	
	// Update is called once per frame
	void Update () {
	
	}
    [ContextMenu("CreatLevel")]
    void CreartLevel()
    {
        for (int i = 0; i < number; i++)
        {
            // Removing an entry spares that object, since only what remains in the list is
            // destroyed below. missionlist therefore needs more than number entries so that a
            // leftover exists to place the start point on.
            missionlist.RemoveAt(Random.Range(0, missionlist.Count));
        }
        int x = Random.Range(0, missionlist.Count);
        startpoint.position = missionlist[x].transform.position;
        startpoint.rotation = missionlist[x].transform.rotation;
        finallist.RemoveAt(Random.Range(0, finallist.Count));
        // Translate uses local space, so this lifts the start point 2.5 units along its own copied
        // up axis.
        startpoint.Translate(0, 2.5f, 0);
        foreach (GameObject obj in missionlist)
        {
            // DestroyImmediate removes the objects at once, which also works when the command runs
            // outside play mode.
            DestroyImmediate(obj);
        }
        foreach(GameObject obj in finallist)
        {
            DestroyImmediate(obj);
        }
    }
    }
