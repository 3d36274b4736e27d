/*
 * Switches the scene-wide custom reflection cubemap to reflectionSource when a non-trigger
 * collider on a layer in targetLayer, with a Rigidbody on its own object or a parent, enters this
 * trigger.
 */
using UnityEngine;

using ExtensityMethodLibrary;

public class ReflectionCubeMapTrigger : MonoBehaviour {
    public Cubemap reflectionSource;
    public LayerMask targetLayer;

    public ReflectionCubeMapTrigger() {
    }

    void OnTriggerEnter(Collider other) {
        if(other.isTrigger == true || other.gameObject.IsInLayerMask(targetLayer) == false) {
            return;
        }

        Rigidbody rb = other.GetComponentInParent<Rigidbody>();
        if(rb != null) {
            RenderSettings.customReflection = reflectionSource;
        }
    }
}
