/*
 * Holds the current page index and page count that paging panels share.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PageSelect : MonoBehaviour {
	
	public int nowPage = 0;
	public int maxPage = 5;
	
}
