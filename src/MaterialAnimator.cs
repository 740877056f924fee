/*
 * Applies one configured float property through a MaterialAnimationManager, writing its reset
 * value once when the object starts.
 */
using UnityEngine;

public class MaterialAnimator : MonoBehaviour {

    public MaterialAnimationManager manager;
    [System.Serializable]
    public struct Attribute {
        public string attribute;
        public float playValue;
        public float resetValue;
    }

    public Attribute animatedAttribute;

    protected MaterialPropertyBlock block;

    void Reset () {
        manager = GetComponent<MaterialAnimationManager> ();
    }

    /// <summary>
    /// Running in Start lets the manager's Awake create its property block first.
    /// </summary>
    void Start() {
        if(manager != null) {
            manager.SetFloat (animatedAttribute.attribute, animatedAttribute.resetValue);
        }
    }
}
