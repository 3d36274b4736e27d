/*
 * Picks bus seats for boarding and leaving passengers. Boarders get empty seats in front-to-back
 * order, with the forbidden tail skipped. Leavers are drawn from occupied seats in random order.
 * Each list is cut to the requested count.
 */
using System.Collections.Generic;
using UnityEngine;

//车上的座位, 从前到后排列; 上车的人坐前面的空座, 下车的人随机从坐着的人里选
public class BusSeatManager : MonoBehaviour
{
    public List<BusSeatPosition> seatPositionList = new List<BusSeatPosition>();
    public BusRoadInfo.PathSortOrder getOffPathSortOrder = BusRoadInfo.PathSortOrder.Descending;
    public int forbiddenSeatCount = 0;

    //禁用后面的座位 (比例), 乘客只坐前面, 走的路短
    public void ForbiddenLastSeats(float percent)
    {
        // Truncates toward zero, so 10 seats at 0.25 forbid 2, the last two in list order.
        forbiddenSeatCount = (int)(seatPositionList.Count * percent);
    }

    //emptyFlag 为 true 时取前面的空座位, 否则随机取有人的座位
    public List<BusSeatPosition> GetSeatPositionList(bool emptyFlag, int count)
    {
        List<BusSeatPosition> seats = new List<BusSeatPosition>();
        for (int i = 0; i < seatPositionList.Count; i++)
        {
            if (emptyFlag && seatPositionList[i].people == null && i < seatPositionList.Count - forbiddenSeatCount)
            {
                seats.Add(seatPositionList[i]);
            }
            else if (!emptyFlag && seatPositionList[i].people != null)
            {
                // Inserting each occupied seat at a random index builds a shuffled order in a
                // single pass.
                seats.Insert(Random.Range(0, seats.Count + 1), seatPositionList[i]);
            }
        }
        if (seats.Count > count)
        {
            seats.RemoveRange(count, seats.Count - count);
        }
        return seats;
    }

    //没有座位的乘客不上车
    public List<BusSeatPosition> GetWalkOnSeatPositionList(ref List<DancePeople> peopleList)
    {
        List<BusSeatPosition> seats = GetSeatPositionList(true, peopleList.Count);
        if (peopleList.Count > seats.Count)
        {
            // Drops passengers from the end of the caller's list, so each remaining passenger
            // pairs with the seat at the same index.
            peopleList.RemoveRange(seats.Count, peopleList.Count - seats.Count);
        }
        return seats;
    }

    public List<BusSeatPosition> GetWalkOffSeatPositionList(int count)
    {
        return GetSeatPositionList(false, count);
    }
}
