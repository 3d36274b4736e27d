/*
 * Spins a skybox material's _Rotation at speed degrees per second. It restores the value it found
 * when the material is swapped out or this component is destroyed.
 */
using UnityEngine;

public class SkyBoxRotationControl : MonoBehaviour
{

    public bool detectRenderSettingSkybox;
    public Material skybox;
    public float currentValue;
    public float speed = 0.5f;
    /// <summary>
    /// -1 marks that the material's original rotation has not been read yet; reading it replaces
    /// the marker.
    /// </summary>
    public float oldValue = -1;
    // Update is called once per frame
    void Update ()
    {
        if (detectRenderSettingSkybox)
        {
            ChangeSkyBox(RenderSettings.skybox);
        }
        UpdateSkypboxRotation();
    }

    public void UpdateSkypboxRotation()
    {
        if (skybox !=null)
        {
            if ( oldValue < 0 )
            {
                oldValue = skybox.GetFloat("_Rotation");
                currentValue = oldValue;
            }
            
            currentValue += speed * Time.deltaTime;
            // Wraps into 0..360; for example, 359.9 + 0.5 becomes 0.4.
            currentValue = Mathf.Repeat(currentValue, 360);
            skybox.SetFloat("_Rotation",currentValue);
        }
        
    }
    public void OnDestroy()
    {
        if (skybox)
        {
            skybox.SetFloat("_Rotation", oldValue);
        }
      
    }

    public void ChangeSkyBox(Material targetSkyBox)
    {
        if (targetSkyBox != skybox)
        {
            if (skybox !=null )
            {
                skybox.SetFloat("_Rotation", oldValue);
            }
            // Reset so the next update captures the new material's starting rotation.
            oldValue = -1;
          
            skybox = targetSkyBox;
        }
    }
}
