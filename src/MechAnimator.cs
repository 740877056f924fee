/*
 * Drives an Animator from keyboard axes each frame and places footprint decals when foot-fall
 * events arrive; Start must cache the Animator before Update uses it.
 */
using UnityEngine;
using BattleTech;
using BattleTech.Rendering;

public class MechAnimator : MonoBehaviour
{
    public Transform leftFootTransform;
    public Transform rightFootTransform;

    public float FootprintHeightOffset;
    Animator animator;

    // Use this for initialization
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        float moveDirVertical = Input.GetAxis("Vertical");

        // Forward is written every frame, then overwritten with double the axis value while Shift
        // is held, so full forward input gives 1 when walking or 2 when running.
        animator.SetFloat("Forward", moveDirVertical * 1.0f);

        if (Input.GetButton("Shift"))
        {
            animator.SetFloat("Forward", moveDirVertical * 2.0f);
        }

        float moveDirHorizontal = Input.GetAxis("Horizontal");

        animator.SetFloat("Turn", moveDirHorizontal * 1.0f); // no scale for horizontal for now
    }

    void OnFootFall(int leftFoot)
    {
        // Any positive argument selects the left foot; zero or a negative value selects the right.
        Vector3 footTransform = (leftFoot > 0 ? leftFootTransform.position : rightFootTransform.position);
        footTransform = new Vector3(footTransform.x, footTransform.y + 0.2f + FootprintHeightOffset,
            footTransform.z);
        Vector3 forward = gameObject.transform.forward;
        Vector3 forwardDist = footTransform + forward*100;

        float footprintScale = 7.0f;
        FootstepManager.Instance.AddFootstep(footTransform, forward,
            new Vector3(footprintScale, footprintScale, footprintScale));
    }
}
