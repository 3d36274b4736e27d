/*
 * Keeps one holder for the people riding the bus. GetSington returns the first instance that woke,
 * or creates an empty one on demand, and any later copy destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
public class BusContainer : MonoBehaviour {



    static BusContainer sington;

    public List<DancePeople> inbusPersons = new List<DancePeople>();



    public PeoplePrefabLoader peoplePrefabLoader;

    


    public static BusContainer GetSington()
    {
        if (sington == null)
        {
            sington = new GameObject { name = "BusContainerSington" }.AddComponent<BusContainer>();
        }

       

        return sington;
    }

    public DancePeople GetRandomInBusPerson()
    {
        // Random.Range with int bounds excludes the upper bound, so the index stays inside the
        // list; an empty list makes the indexing below throw.
        int randomIndex = Random.Range(0, inbusPersons.Count);

        DancePeople tmp = inbusPersons[randomIndex];

        inbusPersons.RemoveAt(randomIndex);
        return tmp;
    }

    public void Awake()
    {
        if (sington == null)
        {
            sington = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }



}
