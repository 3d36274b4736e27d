/*
 * Every half second after being enabled, checks whether the particle system and its children are
 * still alive. Once they have all finished, it deactivates or destroys the object depending on
 * OnlyDeactivate.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour 
{
    public bool OnlyDeactivate;

	void OnEnable () 
	{
		// Starting the check in OnEnable means a deactivated object that is enabled again begins
		// checking anew.
		StartCoroutine("CheckIfAlive");
    }

	IEnumerator CheckIfAlive ()  
	{
        while (true) {
            yield return new WaitForSeconds(0.5f);
            if (!this.GetComponent<ParticleSystem>().IsAlive(true))  {
                if (OnlyDeactivate)
                    	this.gameObject.SetActive(false);
				else
                    GameObject.Destroy(this.gameObject);
                break;
            }
        }
	}
}
