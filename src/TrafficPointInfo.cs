using UnityEngine;
using UnityEngine.UI;
using FluffyUnderware.Curvy;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class TrafficPointInfo : MonoBehaviour
{



	void OnDrawGizmos () {

    }

}
