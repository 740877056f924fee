/*
 * Places a humanoid rig's feet on uneven ground and drives some demo animation parameters from the
 * keyboard. Start caches the foot bones, the named ray-source and knee pull-vector transforms, and
 * two heights measured against the left heel. Each Update casts a ray down under each foot and
 * stores the topmost surface point and its slope as that foot's target. It then moves the whole
 * body toward whichever foot needs to reach further, and writes a roll value from the feet's
 * height difference. OnAnimatorIK, which Unity runs during animation evaluation, hands the targets
 * stored by the latest Update to the Animator's IK goals.
 */
using UnityEngine;


public class InverseKinematic : MonoBehaviour {
    /// <summary>
    /// Scales the position and rotation IK weights of both feet; the knee hint weights ignore it.
    /// </summary>
    public float TEST_WeightMultiplier = 1f;

    public bool TEST_runIK = false;
    public bool TEST_runLeftFoot = false;
    public bool TEST_runRightFoot = false;

    /// <summary>
    /// Distance above each ray source where rays start, applied along the source's local up through
    /// TransformPoint; it is subtracted back out when measuring how far a foot must drop.
    /// </summary>
    public float verticalSourceRayOffset = 10f;
    string leftFootRaySourceName = "j_Root/j_l_leg_IK";
    string leftFootPullVectorName = "j_Root/j_l_leg_PV";

    string leftHeelTransform = "j_Root/j_Pelvis/j_LHip/j_LThigh/j_LCalf/j_LFoot/j_LHeel";

    string rightFootRaySourceName = "j_Root/j_r_leg_IK";
    string rightFootPullVectorName = "j_Root/j_r_leg_PV";

    Animator animator;

    Transform leftFoot;
    Transform leftFootRaySource;
    Transform leftFootPullVector;
    float leftFootWeight;
    Vector3 leftFootPosition;
    Quaternion leftFootRotation;
    /// <summary>
    /// Local position captured in Start; while IK runs, Update pins the local x and z to it every
    /// frame, leaving only height free.
    /// </summary>
    Vector3 originalLocalPosition;

    Transform rightFoot;
    Transform rightFootRaySource;
    Transform rightFootPullVector;
    float rightFootWeight;
    Vector3 rightFootPosition;
    Quaternion rightFootRotation;

    /// <summary>
    /// Height of the left foot bone above its heel, added to both foot targets so the ankle lands
    /// that far above the hit point and the heel sits on the surface.
    /// </summary>
    Vector3 verticalFootOffset;

    /// <summary>
    /// Height of the left ray source above the left heel, used for both feet as the ray length
    /// expected when ground is exactly at heel level.
    /// </summary>
    float verticalSourceRayHeight;

    bool doCenterAdjustment = false;

    /// <summary>
    /// Body positions that would let each foot reach its ground; a side with no hit keeps its last
    /// value, which starts as the zero vector.
    /// </summary>
    Vector3 leftFootLowerOffset;
    Vector3 rightFootLowerOffset;
    Vector3 rightTestVector;

    float roll;


    // Use this for initialization
    void Start () {

        originalLocalPosition = transform.localPosition;

        animator = GetComponent<Animator>();

        leftFoot = animator.GetBoneTransform(HumanBodyBones.LeftFoot);
        leftFootRaySource = transform.Find(leftFootRaySourceName);
        leftFootPullVector = transform.Find(leftFootPullVectorName);
        leftFootPosition = leftFoot.transform.position;
        leftFootRotation = leftFoot.rotation;

        rightFoot = animator.GetBoneTransform(HumanBodyBones.RightFoot);
        rightFootRaySource = transform.Find(rightFootRaySourceName);
        rightFootPullVector = transform.Find(rightFootPullVectorName);
        rightFootPosition = rightFoot.transform.position;
        rightFootRotation = rightFoot.rotation;

        //the difference in height between bone and heel for offset lookups at runtime

        Transform leftHeel = transform.Find(leftHeelTransform);

        // With the foot bone at y 0.12 and the heel at y 0.02, this gives (0, 0.1, 0).
        verticalFootOffset = new Vector3(0f, leftFoot.position.y - leftHeel.position.y, 0f);

        verticalSourceRayHeight = leftFootRaySource.position.y - leftHeel.position.y;

    }

    private void OnAnimatorIK()
    {
        if (TEST_runLeftFoot)
        {

            // Weight is read fresh each IK pass from an Animator float parameter, so the
            // controller's value decides how strongly IK overrides the animated foot.
            leftFootWeight = animator.GetFloat("UIK_LeftFoot");

            animator.SetIKPositionWeight(AvatarIKGoal.LeftFoot, (leftFootWeight * TEST_WeightMultiplier));
            animator.SetIKPosition(AvatarIKGoal.LeftFoot, (leftFootPosition + verticalFootOffset));

            animator.SetIKHintPositionWeight(AvatarIKHint.LeftKnee, leftFootWeight);
            // The knee hint pulls toward the pull-vector transform, which steers the direction the
            // knee bends.
            animator.SetIKHintPosition(AvatarIKHint.LeftKnee, leftFootPullVector.position);

            animator.SetIKRotationWeight(AvatarIKGoal.LeftFoot, (leftFootWeight * TEST_WeightMultiplier));
            animator.SetIKRotation(AvatarIKGoal.LeftFoot, leftFootRotation);
        }

        // Mirrors the left foot, but still uses the heel offset measured on the left foot.
        if (TEST_runRightFoot)
        {

            rightFootWeight = animator.GetFloat("UIK_RightFoot");

            animator.SetIKPositionWeight(AvatarIKGoal.RightFoot, (rightFootWeight * TEST_WeightMultiplier));
            animator.SetIKPosition(AvatarIKGoal.RightFoot, (rightFootPosition + verticalFootOffset));

            animator.SetIKHintPositionWeight(AvatarIKHint.RightKnee, rightFootWeight);
            animator.SetIKHintPosition(AvatarIKHint.RightKnee, rightFootPullVector.position);

            animator.SetIKRotationWeight(AvatarIKGoal.RightFoot, (rightFootWeight * TEST_WeightMultiplier));
            animator.SetIKRotation(AvatarIKGoal.RightFoot, rightFootRotation);
        }
    }

    private void Update() {

        //demo fire, plays fire anim
        if (Input.GetKeyDown(KeyCode.Space)) //TEST: space to shoot
        {
            animator.SetTrigger("WeaponFire");
            animator.SetInteger("WeaponAttach", 1);
            animator.SetInteger("Recoil Weight", 2);
        }

        //demo movement
        if (Input.GetKey(KeyCode.W))
        {
            animator.SetFloat("Forward", .5f);
        }
        else if (Input.GetKey(KeyCode.S)) //TEST: run backwards
        {
            animator.SetFloat("Forward", -.5f);
        }
        else
        {
            //sets back to idle after releasing keys
            if(Mathf.Abs(animator.GetFloat("Forward")) > 0)
            {
                if (Mathf.Abs(animator.GetFloat("Forward")) > 0.1f)
                {
                    // Without W or S held, Forward is multiplied by 0.1 each frame until its
                    // magnitude is 0.1 or less, then snapped to 0: from 0.5 it goes to 0.05, then
                    // to 0.
                    float numba = animator.GetFloat("Forward");
                    numba *= .1f;
                    animator.SetFloat("Forward", numba);
                }
                else
                {
                    animator.SetFloat("Forward", 0);
                }
            }
        }

        //demo torso twist
        if (Input.GetKey(KeyCode.A))
        {
            // Twist steps by 0.1 per frame while the key is held; the bound is checked before the
            // step, so the value can end up to 0.1 past -1 (or past 1 below).
            if(animator.GetFloat("Twist") > -1)
            {
                float numba = animator.GetFloat("Twist");
                numba -= .1f;
                Debug.Log(numba);
                animator.SetFloat("Twist", numba);
            }
        }
        else if (Input.GetKey(KeyCode.D))
        {
            if (animator.GetFloat("Twist") < 1)
            {
                float numba = animator.GetFloat("Twist");
                numba += .1f;
                Debug.Log(numba);
                animator.SetFloat("Twist", numba);
            }
        }
        else
        {
            // Releasing both keys snaps Twist back to 0 at once, unlike the gradual Forward decay.
            animator.SetFloat("Twist", 0);
        }

        // Everything below, including the raycasts and the body height change, runs only when
        // TEST_runIK is set; the per-foot flags only gate OnAnimatorIK.
        if (!TEST_runIK) { return; }


        //fix x/z axis pivot fixing code
        transform.localPosition = new Vector3(originalLocalPosition.x, transform.localPosition.y, originalLocalPosition.z);

        //left raycast
        RaycastHit? leftHit = GetTopMostRaycastHit(leftFootRaySource.TransformPoint(Vector3.up * verticalSourceRayOffset));
        // The ray starts verticalSourceRayOffset above the ray source, so surfaces above the foot
        // but below that start point still count as ground.
        if (leftHit != null)
        {
            leftFootPosition = ((RaycastHit)leftHit).point;
            // Tilts the body's current rotation by the turn that takes its up axis onto the
            // surface normal, so the foot matches the slope and keeps the body's heading.
            leftFootRotation = Quaternion.FromToRotation(transform.up, ((RaycastHit)leftHit).normal) * transform.rotation;

            // Foot drop is the hit distance minus the expected ray length: with offset 10 and
            // ray-source height 1, a hit at 11.3 gives 0.3 (ground below the heel), and a hit at
            // 10.8 gives -0.2 (ground above it).
            float leftFootDistance = ((RaycastHit)leftHit).distance - verticalSourceRayHeight - verticalSourceRayOffset;

            // A drop within 0.1 either way does not by itself start body adjustment.
            if(Mathf.Abs(leftFootDistance) > 0.1f)
            {
                doCenterAdjustment = true;
            }

            // Body position after moving down by the drop; a negative drop gives a point above the
            // body.
            leftFootLowerOffset = transform.position + (Vector3.down * leftFootDistance);
        }

        //right raycast
        RaycastHit? rightHit = GetTopMostRaycastHit(rightFootRaySource.TransformPoint(Vector3.zero + Vector3.up * verticalSourceRayOffset));
        if(rightHit != null)
        {
            rightFootPosition = ((RaycastHit)rightHit).point;
            rightFootRotation = Quaternion.FromToRotation(transform.up, ((RaycastHit)rightHit).normal) * transform.rotation;

            float rightFootDistance = ((RaycastHit)rightHit).distance - verticalSourceRayHeight - verticalSourceRayOffset;

            if (Mathf.Abs(rightFootDistance) > 0.1f)
            {
                doCenterAdjustment = true;
            }

            rightFootLowerOffset = transform.position + (Vector3.down * rightFootDistance);
        }

        // Moves a quarter of the remaining distance each frame toward the target with the lower y;
        // from y 0 toward a target at -0.4, one frame reaches -0.1.
        if (doCenterAdjustment)
        {
            //in place of the problem solution of accurately adjusting the pelvis height respective to both feet, we will adjust the mech movement to hover a height from whichever foot is more appropriately lowered
            if(leftFootLowerOffset.y < rightFootLowerOffset.y)
            {
                transform.position = Vector3.Lerp(transform.position, leftFootLowerOffset, 0.25f);
            }
            else
            {
                transform.position = Vector3.Lerp(transform.position, rightFootLowerOffset, 0.25f);
            }
        }

        // Adding transform.position before InverseTransformPoint turns the left-to-right foot
        // vector into a direction in this body's local axes, including its scale.
        Vector3 lol = transform.InverseTransformPoint(rightFootPosition - leftFootPosition + transform.position);
        rightTestVector = new Vector3(lol.x, lol.y, 0f);
        // Angle to local right, signed by local y, with z dropped so forward spacing between the
        // feet doesn't count: (1, 1) gives 45 and Roll 0.5, (1, -1) gives -45 and Roll -0.5.
        roll = Vector3.Angle(rightTestVector, Vector3.right) * Mathf.Sign(rightTestVector.y);

        animator.SetFloat("Roll", roll / 90);
    }

    /// <summary>
    /// Returns the hit with the highest point among colliders not named like this object, or null
    /// when there are none. A later hit at equal height replaces an earlier one.
    /// </summary>
    RaycastHit? GetTopMostRaycastHit(Vector3 source)
    {
        RaycastHit? topMostHit = null;

        RaycastHit[] hits = Physics.RaycastAll(source, Vector3.down);
        for(int i = 0; i < hits.Length; i++)
        {
            // Only colliders whose GameObject name equals this object's name are skipped;
            // RaycastAll returns hits in no guaranteed order, so every hit is scanned.
            if(hits[i].collider.name != this.name)
            {
                if(topMostHit != null)
                {
                    if(((RaycastHit)topMostHit).point.y > hits[i].point.y)
                    {
                        continue;
                    }
                }

                topMostHit = hits[i];
            }
        }

        return topMostHit;
    }
}
