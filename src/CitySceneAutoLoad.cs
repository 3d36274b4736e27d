/*
 * On Start, optionally asks CityScene.CityCheck to load the city, either at once or after
 * delayTime seconds through a DOTween delayed call.
 */
using UnityEngine;
using DG.Tweening;

public class CitySceneAutoLoad : MonoBehaviour {

public bool autoLoadCity = true;
public float delayTime = 2f;
// Use this for initialization
void Start () {
if(autoLoadCity) LoadCityScene();
}

public void LoadCityScene(){
	if(delayTime > 0){
		DOVirtual.DelayedCall(delayTime,()=>{
		LoadCitySceneWithoutDelay();
		});
}else{
LoadCitySceneWithoutDelay();
}
}

public void LoadCitySceneWithoutDelay(){
CityScene.CityCheck ();
}
}
