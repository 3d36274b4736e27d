/*
 * Map tile that collects its child renderers and statically batches itself 0.1 seconds after
 * Awake. ChooseRotateRandom loads rotation data from a prefab chosen by is90 and finds the entry
 * whose inMap equals the given vector. It then picks one of that entry's exits at random to set
 * the tile's yaw and outMapVec.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
    public bool easy;
    public bool medium;
    public bool hard;

    Renderer[] list;
    public MapData[] mapDatas;
    public bool is90;
    public Vector2 outMapVec;
    private void Awake()
    {
        list = this.transform.GetComponentsInChildren<Renderer>();
        Invoke("BatchObj", 0.1f);
    }
    // Use this for initialization
    void Start()
    {

    }

    void BatchObj()
    {
        StaticBatchingUtility.Combine(this.gameObject);
    }
    private void SetDisVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = false;
        }
    }

    public void ChooseRotateRandom(Vector2 mapVec)
    {
        if(is90==false)
        {
            mapDatas = Resources.Load<GameObject>("RoadMapData/0Road").GetComponent<Map>().mapDatas;
        }else
        {
            mapDatas = Resources.Load<GameObject>("RoadMapData/90Road").GetComponent<Map>().mapDatas;
        }
        for (int i = 0; i < mapDatas.Length; i++)
        {
            if (mapDatas[i].inMap == mapVec)
            {
				// r indexes both outRotate and outMap, so the two arrays must be paired and
				// outRotate at least as long as outMap. If no entry matches, the rotation and
				// outMapVec stay as they were.
				int r = Random.Range(0, mapDatas[i].outMap.Length);
                transform.eulerAngles = new Vector3(0,  mapDatas[i].outRotate[r],0);
                outMapVec = mapDatas[i].outMap[r];

                return;
            }
        }
    }

    private void SetVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = true;
        }
    }
}
