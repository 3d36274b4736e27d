/*
 * When an object tagged Player enters, a random number of the bus node's waiting people raise
 * their hands, once per entry.
 */
using UnityEngine;

public class HandUP : MonoBehaviour
{
    public bool HandUpFlag = true;
    public DancePeople[] person;
    public GetOnBusNode getOnBusNode;
    public int handUpCount;


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && HandUpFlag)
        {
            person = getOnBusNode.getInList.ToArray();
            // Picks one to all of them, or zero when none are waiting; e.g. with 4 people
            // Range(1,5) gives 1 to 4.
            int randomNum = Random.Range(Mathf.Min(1, person.Length), person.Length + 1);
            handUpCount = randomNum;
            for (int i = 0; i < randomNum; i++)
            {
                person[i].HandUp();
            }
            HandUpFlag = false;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            HandUpFlag = true;
        }
    }
}
