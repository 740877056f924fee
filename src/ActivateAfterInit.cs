/*
 * Turns on a set of GameObjects once, at a chosen point in the Unity lifecycle, and then removes
 * itself. Each lifecycle callback checks the selected stage and, on a match, calls
 * ActivateAndClose.
 */
using UnityEngine;

public class ActivateAfterInit : MonoBehaviour {

    public enum ActivateAfter {Awake, Start, FirstUpdate, FirstFixedUpdate, FirstLateUpdate}
    [SerializeField]
    private ActivateAfter activateAfter = ActivateAfter.Awake;

    [SerializeField]
    private GameObject[] activationSet;

    private void Awake() {
        if (activateAfter == ActivateAfter.Awake) {
            ActivateAndClose();
        }
    }

    private void Start() {
        if (activateAfter == ActivateAfter.Start) {
            ActivateAndClose();
        }
    }

    private void Update() {
        if (activateAfter == ActivateAfter.FirstUpdate) {
            ActivateAndClose();
        }
    }

    private void FixedUpdate() {
        if (activateAfter == ActivateAfter.FirstFixedUpdate) {
            ActivateAndClose();
        }
    }

    private void LateUpdate() {
        if (activateAfter == ActivateAfter.FirstLateUpdate) {
            ActivateAndClose();
        }
    }

    private void ActivateAndClose() {
        if (activationSet != null) {
            for (int i = 0; i < activationSet.Length; i++) {
                activationSet[i].SetActive(true);
            }
        }
        // Only this component is destroyed, not its GameObject, so later Update, FixedUpdate and
        // LateUpdate calls stop. This still happens when activationSet is null.
        Destroy(this);
    }
}
