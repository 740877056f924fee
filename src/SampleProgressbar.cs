/*
 * Sets the attached progress bar's label to show current and maximum experience.
 */
using UIWidgets;
using UnityEngine;

[RequireComponent(typeof(Progressbar))]
public class SampleProgressbar : MonoBehaviour {
    void Start() {
        var progressbar = GetComponent<Progressbar>();
        progressbar.TextFunc = x => string.Format("Exp to next level: {0} / {1}", x.Value, x.Max);
    }
}
