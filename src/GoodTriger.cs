/*
 * Counts the objects named good that are inside this trigger and posts a GoodChange notification,
 * with itself as sender, on every enter and exit.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour {
    public int totleGoods = 0;
    public Transform[] goods;
    private void Start()
    {
        for (int i = 0; i < goods.Length; i++)
        {
            // Moves each good under the parent of this hierarchy's root, or to the scene root if
            // that root has no parent.
            goods[i].parent = this.transform.root.parent;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name=="good")
        {
            totleGoods--;
            NotificationCenter.DefaultCenter.PostNotification(this,"GoodChange");
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "good")
        {
            totleGoods++;
            NotificationCenter.DefaultCenter.PostNotification(this, "GoodChange");
        }
    }



}
