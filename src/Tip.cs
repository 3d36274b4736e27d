using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour
{
    public bool readOver;
    // Use this for initialization
    void Start()
    {
        DOVirtual.DelayedCall(1f, ReadOver, true);
        TimeManager.scale = 0f;
    }
    void ReadOver()
    {
        readOver = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (readOver && Input.GetMouseButtonDown(0))
        {
            Destroy(gameObject);
            TimeManager.scale = 1f;
        }
    }
}
