/*
 * Moves this object, and by default its children, to the layer named by targetlayerName. This
 * happens in Awake, or in Start when initInAwake is off; the context menu can also apply it in the
 * editor.
 */
using UnityEngine;
using ExtensityMethodLibrary;
public class SetGameObjectLayer : MonoBehaviour 
{
    public string targetlayerName = "Ground";

    public bool includeChildren = true;

    public bool initInAwake = true;

    public void Awake()
    {
        if(initInAwake)
        {
            SetToTargetLayer();
        }
    }

    public void Start()
    {
        if (!initInAwake)
        {
            SetToTargetLayer();
        }
    }

    [ContextMenu("SetToTargetLayer")]
    public void SetToTargetLayer()
    {
        gameObject.SetGameObjectLayer(LayerMask.NameToLayer(targetlayerName), includeChildren);
    }
}
