/*
 * Renames its own GameObject from editor context-menu commands, either by rule from the inspector
 * fields or from the mesh it shows.
 */
using UnityEngine;

public class MultipleRename : MonoBehaviour
{
    public string oldName = "*";
    public string targetName;
    public bool addTailMark;

    [ContextMenu("RenameGameObject")]
    public void RenameGameObject( )
    {
        if (addTailMark)
        {
            if (!gameObject.name.EndsWith(targetName))
            {
                gameObject.name = gameObject.name + targetName;
            }
        }
        else
        {
            // Any asterisk in oldName replaces the whole name. Otherwise each occurrence is
            // substituted; for example, "Tree_01" with Tree→Rock becomes "Rock_01".
            if (oldName.Contains("*"))
            {
                gameObject.name = targetName;
            }
            else
            {
                gameObject.name = gameObject.name.Replace(oldName, targetName);
            }
        }
      
    }
    [ContextMenu("RenameWithMeshName")]
    public void RenameWithMeshName()
    {
        MeshFilter meshFilter = GetComponent<MeshFilter>();
        if (meshFilter != null)
        {
            Mesh mesh = meshFilter.sharedMesh;
            // In play mode, .mesh gives this object's own instance of the mesh.
            if (Application.isPlaying)
            {
                mesh = meshFilter.mesh;
            }
            if (mesh !=null )
            {
                gameObject.name = mesh.name ;
            }
           
        }

    }
}
