/*
 * Each time this component is enabled, rebuilds childDestructibles from the DestructibleObject
 * components on this object and its active descendants.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FacilityArtPassParent : MonoBehaviour
{
    public DestructibleObject[] childDestructibles;

    // Use this for initialization
    void OnEnable()
    {
        SetupFlimsyDependencies();
    }

    private void SetupFlimsyDependencies()
    {
        childDestructibles = this.gameObject.GetComponentsInChildren<DestructibleObject>();
    }
}
