/*
 * Picks one child variant of a trash prop. AddTrashTypes fills the list from the object's
 * children, and SetTrashType then either activates the chosen child in place or spawns an
 * unparented active copy of it, depending on the parent's name.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrashRandom : MonoBehaviour
{
    public List<GameObject> trashTypes;
    public int randomIndex;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    [ContextMenu("AddTrashTypes")]
    public void AddTrashTypes()
    {
        trashTypes.Clear();
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.trashTypes.Add(this.transform.GetChild(i).gameObject);
        }
    }

    public void SetTrashType(int targetIndex)
    {        
        if (trashTypes.Count == 0)
            return;
        // The index wraps around the list length, so 7 with three variants selects index 1.
        randomIndex = targetIndex % trashTypes.Count;
        for (int i = trashTypes.Count - 1; i >= 0; i--)
        {
            if (i == randomIndex)
            {
                if (this.transform.parent.name.Contains("Factory"))
                {
                    trashTypes[i].SetActive(true);
                }
                else
                {
                    // The copy appears at the child's world position and rotation.
                    GameObject copy =Instantiate<GameObject>(trashTypes[i], trashTypes[i].transform.position, trashTypes[i].transform.rotation);
                    copy.transform.parent = null;
                    copy.gameObject.SetActive(true);
                }
            }
        }
    }
}
