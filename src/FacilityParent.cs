using UnityEngine;
using System;

// Register this gameObject to the facility parents list
public class FacilityParent : MonoBehaviour
{
    /// <summary>
    /// Prefab or asset reference for this facility's parent.
    /// </summary>
    public UnityEngine.Object facilityPrefabParent;

    // the child objects and the state they were at when snapped
    [System.Serializable]
    public struct SnapState
    {
        public GameObject child;
        public bool snapState;

        public SnapState(string n)
        {
            child = null;
            snapState = false;
        }
    }

    public SnapState[] childSnapStates = new SnapState[0];

    /// <summary>
    /// Cached across scenes because it is static. Call ClearStaticData when the scene changes so a
    /// stale terrain's component is not kept.
    /// </summary>
    private static DestructionConstants _destructionConstantsComponent;

    /// <summary>
    /// Convenience getter for the currently active terrain's destruction info
    /// </summary>
    public static DestructionConstants destructionConstantsComponent
    {
        // The Unity null check also catches a destroyed component, so it is looked up again on the
        // active terrain.
        get {
            if (_destructionConstantsComponent == null && Terrain.activeTerrain != null )
            {
                _destructionConstantsComponent = Terrain.activeTerrain.GetComponent<DestructionConstants>();
            }
            return _destructionConstantsComponent;
        }
    }

    public static void ClearStaticData()
    {
        _destructionConstantsComponent = null;
    }

    // baked facilities are stored in the DestructionConstants, but their scene instances can persist into other scenes
    // this flag keeps track of whether the instance is one of those baked instances
    public bool sceneInstancesBaked;

    public bool registered = false;

    private bool registering;

    void OnEnable()
    {
        // Baked instances are already stored in DestructionConstants, so they must not register
        // again.
        if(!sceneInstancesBaked && !registered)
        {
            RegisterFacility();
        }
    }

    public void BakeDestructionAssets()
    {
        if (!registered)
        {
            RegisterFacility(bake: true);
        }
        sceneInstancesBaked = true;
    }

    // Add/Register this facility to the destruction constants facility parents list
    public bool RegisterFacility(bool bake = false)
    {
        // Never reset, so a second call returns true without adding this facility to
        // facilityParents a second time.
        if (registering == true)
            return true;

        registering = true;

        // With no active terrain or no DestructionConstants, the facility is still marked
        // registered. OnEnable will then not retry, and the call returns false.
        if (destructionConstantsComponent == null)
        {
            registered = true;
            return false;
        }

        // Baking skips structure grouping.
        if (!bake)
        {
            if (!sceneInstancesBaked)
            {
                // determine facility tiles for dynamic assets
                destructionConstantsComponent.DetermineStructureGroups(gameObject);
            }
        }

        // add this facility to the list
        destructionConstantsComponent.facilityParents.Add(this);

        registered = true;

        return true;
    }
}
