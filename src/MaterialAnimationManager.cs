/*
 * Gives one MeshRenderer per-object float overrides through a MaterialPropertyBlock, leaving the
 * shared material untouched; other components write values through SetFloat.
 */
using UnityEngine;
using System.Collections. Generic;

public class MaterialAnimationManager : MonoBehaviour {

    protected Renderer target;
    protected MaterialPropertyBlock block;

    private void Reset() {
        target = GetComponent<MeshRenderer> ();
    }

    private void Awake() {
        if(target == null) {
            target = GetComponent<MeshRenderer> ();
        }
        if(target != null) {
            block = new MaterialPropertyBlock ();
            target.SetPropertyBlock (block);
        }
    }

    /// <summary>
    /// Needs Awake to have found a renderer and created the block first.
    /// </summary>
    public void SetFloat(string attribute, float val) {
        block.SetFloat (attribute, val);
        target.SetPropertyBlock (block);
    }
}
