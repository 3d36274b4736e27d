/*
 * Detaches this object to the scene root at start, since the topmost transform's parent is null.
 */
using UnityEngine;

public class SetParent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

        Init();
    }

    void Init()
    {
        transform.parent = transform.root.parent;
    }

}
