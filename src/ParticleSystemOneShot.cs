/*
 * Destroys its GameObject once the attached ParticleSystem stops being alive; without one it does
 * nothing.
 */
using System;
using UnityEngine;

public class ParticleSystemOneShot : MonoBehaviour {
    private ParticleSystem ps;

    private void Start() {
        this.ps = base.GetComponent<ParticleSystem>();
    }

    private void Update() {
        if (this.ps != null && this.ps.IsAlive() == false) {
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
}
