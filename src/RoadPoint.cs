/*
 * Each RoadPoint destroys itself in Start. Until then, a point without a next that touches another
 * RoadPoint takes over that point's next and destroys it, merging the two.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour
{
    public RoadPoint next;
    // Use this for initialization
    void Start()
    {
        Destroy(gameObject);
    }
    void LoadCar()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
    void OnDrawGizmos()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (next == null)
        {
            if (other.GetComponent<RoadPoint>())
            {
                next = other.GetComponent<RoadPoint>().next;
                Destroy(other.gameObject);
            }
        }
    }
}
