/*
 * Additively loads the scene named CityScene at most once per run through a static flag, and keeps
 * its listed objects alive across later scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityScene : MonoBehaviour {

public List<GameObject> citySceneObjectList = new List<GameObject>();

private static bool hasLoad = false;
// Use this for initialization
void Start () {
// Setting the flag here means a CityCheck call made after this runs will not add the city a second
// time.
hasLoad = true;
for(int i=0;i<citySceneObjectList.Count;i++){
if(citySceneObjectList[i] != null){
DontDestroyOnLoad(citySceneObjectList[i]);
}
}
}

public static void CityCheck(){
if(hasLoad) return;
	hasLoad = true;
	Debug.Log("Load City Scene Addition" + Time.time);
	Application.LoadLevelAdditive("CityScene");
}
}
