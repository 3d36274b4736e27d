/*
 * Calls RandomPerson once at start and holds a PeoplePositions link for it.
 */
using UnityEngine;

public class ReplaceRandonPerson : MonoBehaviour {
    public PeoplePositions peoplePositions;
	// Use this for initialization
	void Start () {
        RandomPerson();
    }
	

    public void RandomPerson()
    {

    }




}
