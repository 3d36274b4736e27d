/*
 * Hands out person prefabs without repeats. Student prefabs and teacher prefabs are each drawn at
 * random from a pool and moved to a used list, and when a pool runs dry its used list is poured
 * back in. GetSington finds an existing loader or instantiates the peoplePrefabLoader resource,
 * and any extra copy destroys itself in Awake. The mother and father lists are not read here.
 */
using UnityEngine;
using System.Collections.Generic;
public class PeoplePrefabLoader : MonoBehaviour {

    static PeoplePrefabLoader sington;
    
    public List<DancePeople> dancePeoplePrefabList_Student = new List<DancePeople>();
    public List<DancePeople> dancePeoplePrefabList_Mother = new List<DancePeople>();
    public List<DancePeople> dancePeoplePrefabList_Father = new List<DancePeople>();
    public List<DancePeople> dancePeoplePrefabList_Teacher = new List<DancePeople>();

    public List<DancePeople> usedDancePeoplePrefabList = new List<DancePeople>();
    public List<DancePeople> usedTeacherPrefabList = new List<DancePeople>();
    
    public static PeoplePrefabLoader GetSington()
    {
        if (sington == null)
        {
            sington = FindObjectOfType<PeoplePrefabLoader>();
        }

        if (sington == null)
        {
            // Resources.Load returns an Object, so the cast needs the resource to be a GameObject
            // prefab that carries this component.
            sington = ((GameObject)GameObject.Instantiate(Resources.Load("peoplePrefabLoader"))).GetComponent<PeoplePrefabLoader>();
        }

        return sington;
    }

    public void Awake()
    {
        if (sington == null)
        {
            sington = this;
        }
        else if (sington != this)
        {
            Destroy(gameObject);
        }
    }

    public DancePeople RandomDancePeoplePrefab()
    {
        DancePeople resultPeople = null;

        // The pool is refilled only when empty, so every student prefab is handed out once before
        // any repeat; e.g. with 3 prefabs, calls 1 to 3 give all three and call 4 refills the pool
        // and starts over.
        if (dancePeoplePrefabList_Student.Count < 1)
        {
            dancePeoplePrefabList_Student.AddRange(usedDancePeoplePrefabList);
            usedDancePeoplePrefabList.Clear();
        }

        resultPeople = dancePeoplePrefabList_Student[Random.Range(0, dancePeoplePrefabList_Student.Count * 100) % dancePeoplePrefabList_Student.Count];
        usedDancePeoplePrefabList.Add(resultPeople);
        dancePeoplePrefabList_Student.Remove(resultPeople);

        return resultPeople;
    }

    public DancePeople RandomTeacherPrefab()
    {
        DancePeople resultPeople = null;

        if (dancePeoplePrefabList_Teacher.Count < 1)
        {
            dancePeoplePrefabList_Teacher.AddRange(usedTeacherPrefabList);
            usedTeacherPrefabList.Clear();
        }

        resultPeople = dancePeoplePrefabList_Teacher[Random.Range(0,dancePeoplePrefabList_Teacher.Count*100)%dancePeoplePrefabList_Teacher.Count];

        usedTeacherPrefabList.Add(resultPeople);
        dancePeoplePrefabList_Teacher.Remove(resultPeople);
        return resultPeople;
    }
}
