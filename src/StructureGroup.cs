using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a destructible structure: holds its id in the scene's structure list, the flimsy objects
/// standing on it, and the mesh renderers that fade with it.
/// </summary>
public class StructureGroup : MonoBehaviour
{
    public string structName;
    public int setStructID = -1;
    public DestructibleObject destructibleObject;
    public GameObject destructionParent;
    public LODGroup lodGroup;
    public DestructibleObject[] flimsyChildren = new DestructibleObject[0];
    public MeshRenderer[] structureMeshRenderers = new MeshRenderer[0];
    public Renderer[] structureGroupRenderers = new Renderer[0];

    private bool initialized;

    /// <summary>Fills the lists that are still empty; force starts them over.</summary>
    public void Initialize(bool force = true)
    {
        if (initialized && !force)
        {
            return;
        }
        initialized = true;
        if (string.IsNullOrEmpty(structName))
        {
            structName = gameObject.name;
        }
        if (flimsyChildren == null)
        {
            flimsyChildren = new DestructibleObject[0];
        }
        if (destructibleObject == null)
        {
            destructibleObject = GetComponent<DestructibleObject>();
        }
        if (lodGroup == null)
        {
            lodGroup = GetComponent<LODGroup>();
        }
    }

    /// <summary>Collects the mesh renderers under the structure, skipping those of its flimsy children.</summary>
    public void GatherMeshRenderers(bool includeInactive)
    {
        HashSet<Renderer> skip = new HashSet<Renderer>();
        for (int i = 0; flimsyChildren != null && i < flimsyChildren.Length; i++)
        {
            if (flimsyChildren[i] != null)
            {
                skip.UnionWith(flimsyChildren[i].GetComponentsInChildren<Renderer>(true));
            }
        }
        List<MeshRenderer> meshes = new List<MeshRenderer>();
        foreach (MeshRenderer meshRenderer in GetComponentsInChildren<MeshRenderer>(includeInactive))
        {
            if (!skip.Contains(meshRenderer))
            {
                meshes.Add(meshRenderer);
            }
        }
        structureMeshRenderers = meshes.ToArray();
        structureGroupRenderers = meshes.ToArray();
    }
}
