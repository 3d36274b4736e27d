/*
 * Holds one seat's passenger, seated spot, boarding and leaving waypoints and a door index;
 * BusSeatManager treats a null people as an empty seat.
 */
using System.Collections.Generic;
using UnityEngine;

//车上的一个座位: 坐着的乘客, 坐下的位置, 从车门到座位和从座位到车门的路径
public class BusSeatPosition : MonoBehaviour
{
    public DancePeople people;
    public Transform seatedStatePotiion;
    public List<Transform> getOnPath = new List<Transform>();
    public List<Transform> getOffPath = new List<Transform>();
    public int getOffDoorIndex;
}
