/*
 * Gathers components whose type is named by targetTypeName from under each Transform in roots into
 * the public results list, which the condition components on the same GameObject then cull in
 * place. SearchType always starts from an empty list and appends each root's matches in roots
 * order. GetFilterStr is a separate static helper that turns a generic type into a "t:" filter
 * string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ExtensityMethodLibrary;

public class GameObjectSelector : MonoBehaviour {
    public enum AssetType {
        AnimationClip,
        AudioClip,
        AudioMixer,
        Font,
        GUISkin,
        Material,
        Mesh,
        Model,
        PhysicMaterial,
        Prefab,
        Scene,
        Script,
        Shader,
        Sprite,
        Texture,
    }

    public string targetTypeName = "Transform";
    public List<Component> results = new List<Component>();
    public bool includeInactive = true;
    public List<Transform> roots = new List<Transform>();

    public GameObjectSelector() {
    }

    /// <summary>
    /// Unity calls this when the component is added or reset in the editor, so by default the
    /// search starts from this object's own transform.
    /// </summary>
    public void Reset() {
        roots.Add(transform);
    }

    [ContextMenu("SearchType")]
    public void SearchType() {
        if(roots == null) {
            return;
        }

        results.Clear();

        // A root that lies under another root contributes its components twice.
        for(int i = 0; i < roots.Count; i++) {
            results.AddRange(roots[i].gameObject.GetComponentsInChildren(targetTypeName, includeInactive));
        }
    }

    /// <summary>
    /// GetFilterStr&lt;Material&gt;() gives "t:Material", GetFilterStr&lt;MonoBehaviour&gt;() gives
    /// "t:Script", GetFilterStr&lt;GameObject&gt;() gives "t:Prefab", and a type outside AssetType
    /// such as Camera passes through as "t:Camera".
    /// </summary>
    public static string GetFilterStr<T>() where T : UnityEngine.Object {
        string typeStr = typeof(T).Name;
        string str = string.Empty;
        string tStr = "t:";

        if (Enum.IsDefined(typeof(AssetType), typeStr)) {
            str = tStr + typeStr;
        } else if (typeStr == "MonoBehaviour" || typeStr == "MonoScript") {
            str = tStr + AssetType.Script.ToString();
        } else if (typeStr == "GameObject") {
            str = tStr + AssetType.Prefab.ToString();
        } else {
            str = tStr + typeStr;
        }

        return str;
    }
}
