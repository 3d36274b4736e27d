/*
 * Cycles a UI Text through strs, starting from a random entry. Each string shows for changetime
 * seconds and fades in from transparent over half a second.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ChangeText : MonoBehaviour {
    public string[] strs;
    public int nowIndex = 0;
    public float changetime = 2.0f;
    

    // Use this for initialization
    void Start () {
        nowIndex = UnityEngine.Random.Range(0, strs.Length);
        Change();
	}
    void Change()
    {
        // The index is advanced before display, so the random start is itself skipped; with 3
        // strings and a start of 2, index 0 is shown first.
        nowIndex++;
        if (nowIndex >= strs.Length)
        {
            nowIndex = 0;
        }
        GetComponent<Text>().text = strs[nowIndex];
        // The method reschedules itself, so the rotation repeats indefinitely.
        Invoke("Change", changetime);
        GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b,0);

        GetComponent<Text>().DOFade(1, 0.5f);
    }
}
