/*
 * Special area that supplies the transform TrafficNavigationPoint uses as its navigation position
 * whenever this area is assigned.
 */
using UnityEngine;

public class TrafficNavigationSpecialArea : TrafficNavigationSpecialAreaRange {

    public Transform navigationPoint;


}
