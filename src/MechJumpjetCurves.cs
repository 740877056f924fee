/*
 * Unity component holding three editor-set animation curves: jump, DFA and falling.
 */
using UnityEngine;

public class MechJumpjetCurves : MonoBehaviour
{
    public AnimationCurve JumpCurve;

    public AnimationCurve DFACurve;

    public AnimationCurve FallingCurve;
}
