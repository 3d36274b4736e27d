/*
 * Renders the scene from renderCamera into a cubemap and assigns it to the listed material
 * properties. This happens on demand, or every few frames in realtime mode.
 */
using UnityEngine;

public class RenderSkyboxCubemap : MonoBehaviour
{
    public bool useRealtimeReflection;
    public Camera renderCamera;
    public Cubemap cubemap;
    public Material[] targetMaterials;
    public string[] targetProprotyNames;
    public int frameCountInterval = 30;
    public int textureSize = 128;
    public TextureFormat targetFormat = TextureFormat.RGB24;
    public bool alwayCreatNew = true;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (useRealtimeReflection)
        {
            // A non-positive interval renders every frame. The short-circuit also keeps the modulo
            // from dividing by zero.
            if (frameCountInterval <= 0 || Time.frameCount % frameCountInterval == 0 )
            {
                RenderCubemap();
            }
          
        }
	    	
	}

    [ContextMenu("RenderCubemap")]
    Cubemap RenderCubemap()
    {
        if (cubemap !=null )
        {
            // Only a format change can force a new cubemap; a changed textureSize is ignored while
            // one exists.
            if (cubemap.format != targetFormat && alwayCreatNew)
            {
                cubemap = null;
            }
        }

        if (cubemap == null)
        {
            cubemap = new Cubemap(textureSize, targetFormat, false);
        }

        renderCamera.RenderToCubemap(cubemap, 63);

        // targetProprotyNames is indexed in step with targetMaterials, so it needs an entry for
        // each material.
        for (int i = 0; i < targetMaterials.Length; i++)
        {
            if (targetMaterials[i] !=null )
            {

                targetMaterials[i].SetTexture(targetProprotyNames[i], cubemap);
            }
        }
        return cubemap;
    }
}
