/*
 * Stops the scene changer's special weather effect while an object named ParkCube is inside this
 * trigger, and starts it again when ParkCube leaves.
 */
using UnityEngine;

public class NoRainTrigger : MonoBehaviour 
{
    public SceneChanger sceneChanger;

	private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name=="ParkCube")
        {
            sceneChanger.StopSpecialWeatherEffect();

        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "ParkCube")
        {
            sceneChanger.StartSpecialWeatherEffect();

        }
    }
}
