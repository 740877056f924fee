/*
 * Drives an interactive face editor: UI sliders and an expression dropdown feed offsets that
 * Update reapplies to face transforms every frame. Each onSlider handler forwards to an offset
 * method that only stores a value. Update rebuilds positions from the origins captured in Awake
 * plus those offsets, and scales from a base of one times 1 plus the slider value. Awake also
 * fills the dropdown from the Animation component's states, so dropdown indices line up with
 * listClip. GeneratePortraitHeads randomizes blend-shape weights, the head material through
 * PortraitMaterialGen, and every slider value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.Portraits
{
    public class PortraitGen : MonoBehaviour
    {
        public Material[] headMatList;
        public Dropdown expressionsMenu;
        public Slider browOffsetYSlider;
        public Slider browOffsetZSlider;
        public Transform brow;
        public Vector3 browOrigin;
        public Vector3 browOffset = Vector3.zero;
        public Slider noseBridgeScaleSlider;
        public Transform noseBridge;
        private Vector3 noseBridgeScale = Vector3.one;
        private float noseBridgeOffsetScale = 1f;
        public Slider noseTipScaleSlider;
        public Transform noseTip;
        private Vector3 noseTipScale = Vector3.one;
        private float noseTipOffsetScale = 1f;
        public Slider chinScaleSlider;
        public Transform chinTip;
        private Vector3 chinScale = Vector3.one;
        private float chinOffsetScale = 1f;
        public Slider cheekOffsetYSlider;
        public Transform cheek;
        public Vector3 cheekOrigin;
        public Vector3 cheekOffset = Vector3.zero;
        public Slider eyeWidthSlider;
        public Transform eyeScalar;
        private Vector3 eyeWidthScale = Vector3.one;
        private float eyeWidthOffsetScale = 1f;
        public Slider jawWidthSlider;
        public Transform jawScalar;
        private Vector3 jawWidthScale = Vector3.one;
        private float jawWidthOffsetScale = 1f;
        [HideInInspector]
        public SkinnedMeshRenderer skinMeshRenderer;
        [HideInInspector]
        public int blendShapeCount;
        [HideInInspector]
        public Mesh skinnedMesh;
        private Animation expressions;
        private List<AnimationClip> listClip = new List<AnimationClip>();

        /// <summary>
        /// Finds the SkinnedMeshRenderer on this object or, failing that, in its children, then
        /// caches the renderer's shared mesh and blend-shape count; this must run before
        /// blendShapeCount is used.
        /// </summary>
        public void Init()
        {
            this.skinMeshRenderer = base.GetComponent<SkinnedMeshRenderer>();
            if (this.skinMeshRenderer == null)
            {
                this.skinMeshRenderer = base.GetComponentInChildren<SkinnedMeshRenderer>();
            }
            this.skinnedMesh = this.skinMeshRenderer.GetComponent<SkinnedMeshRenderer>().sharedMesh;
            this.blendShapeCount = this.skinnedMesh.blendShapeCount;
        }
        /// <summary>
        /// Origins are captured once here, so Update's offsets are always relative to the pose the
        /// brow and cheek had at Awake.
        /// </summary>
        public void Awake()
        {
            this.browOrigin = this.brow.localPosition;
            this.cheekOrigin = this.cheek.localPosition;
            this.expressions = base.gameObject.GetComponent<Animation>();
            List<string> animNames = new List<string>();
            // Clip and name are added together, so dropdown option i and listClip[i] refer to the
            // same animation state.
            foreach (AnimationState animationState in this.expressions)
            {
                this.listClip.Add(animationState.clip);
                animNames.Add(animationState.name);
            }
            this.expressionsMenu.AddOptions(animNames);
        }

        /// <summary>
        /// Clears references only; the materials themselves are not destroyed here.
        /// </summary>
        private void OnDestroy()
        {
            for (int i = 0; i < headMatList.Length; i++)
            {
                headMatList[i] = null;
            }

            headMatList = null;
        }

        /// <summary>
        /// val is a dropdown index into listClip, and a value outside the list throws
        /// ArgumentOutOfRangeException. Stopping first ends the current clip before the new one is
        /// assigned and played.
        /// </summary>
        public void onExpressionChanged(int val)
        {
            this.expressions.Stop();
            this.expressions.clip = this.listClip[val];
            this.expressions.Play();
        }

        public void onSliderBrowZChanged(float val)
        {
            this.offsetBrowZ(val);
        }

        public void onSliderBrowYChanged(float val)
        {
            this.offsetBrowY(val);
        }
        public void onSliderNoseBridgeScaleChanged(float val)
        {
            this.offsetNoseBridgeScale(val);
        }
        public void onSliderNoseTipScaleChanged(float val)
        {
            this.offsetNoseTipScale(val);
        }
        public void onSliderChinScaleChanged(float val)
        {
            this.offsetChinScale(val);
        }
        public void onSliderCheekChanged(float val)
        {
            this.offsetCheekY(val);
        }
        public void onSliderEyeChanged(float val)
        {
            this.offsetEyeWidth(val);
        }
        public void onSliderJawChanged(float val)
        {
            this.offsetJawWidth(val);
        }

        /// <summary>
        /// Recomputed every frame from stored values, so a slider change shows on the next frame
        /// and repeated changes never accumulate.
        /// </summary>
        private void Update()
        {
            Vector3 browPosition = new Vector3(this.browOrigin.x + browOffset.x, this.browOrigin.y + browOffset.y, this.browOrigin.z + browOffset.z);
            this.brow.transform.localPosition = browPosition;
            // Only the cheek's Y moves; X and Z stay at their origin.
            this.cheek.transform.localPosition = new Vector3(this.cheekOrigin.x, this.cheekOrigin.y + cheekOffset.y, this.cheekOrigin.z);

            

            // Nose bridge, nose tip, eyes and jaw widen along X only, while the chin scales on all
            // three axes.
            this.noseBridge.transform.localScale = new Vector3(noseBridgeScale.x * noseBridgeOffsetScale, noseBridgeScale.y, noseBridgeScale.z);
            this.noseTip.transform.localScale = new Vector3(this.noseTipScale.x * this.noseTipOffsetScale, this.noseTipScale.y, this.noseTipScale.z);
            this.chinTip.transform.localScale = new Vector3(this.chinScale.x * this.chinOffsetScale, this.chinScale.y * this.chinOffsetScale, this.chinScale.z * this.chinOffsetScale);
            this.eyeScalar.transform.localScale = new Vector3(this.eyeWidthScale.x * this.eyeWidthOffsetScale, this.eyeWidthScale.y, this.eyeWidthScale.z);
            this.jawScalar.transform.localScale = new Vector3(this.jawWidthScale.x * this.jawWidthOffsetScale, this.jawWidthScale.y, this.jawWidthScale.z);


        }

        /// <summary>
        /// The main blend shape gets a weight of mainBlend times 150, so 0.5 gives 75. The
        /// remaining budget starts at 2.0 minus mainBlend, and each other shape takes a random
        /// share of what is left, weighted by 200. With mainBlend 0.5, a first draw of 1.0 gives
        /// weight 200 and leaves 0.5, capping later shapes at 100.
        /// </summary>
        public void GeneratePortraitHeads()
        {
            PortraitGen portraitGen = base.gameObject.GetComponent<PortraitGen>();
            portraitGen.Init();

            // The integer Range excludes its upper bound, so the index runs from 0 to
            // blendShapeCount minus 1.
            int mainShapeIndex = UnityEngine.Random.Range(0, portraitGen.blendShapeCount);
            float maxBlend = 2.0f;

            float mainBlend = UnityEngine.Random.Range(0.4f, 0.7f);
            maxBlend -= mainBlend;
            portraitGen.skinMeshRenderer.SetBlendShapeWeight(mainShapeIndex, mainBlend * 150);

            for (int i = 0; i < portraitGen.blendShapeCount; i++)
            {
                if (i != mainShapeIndex)
                {
                    float randVal = UnityEngine.Random.Range(0f, maxBlend);
                    portraitGen.skinMeshRenderer.SetBlendShapeWeight(i,randVal * 200);
                    maxBlend -= randVal;
                }
            }

            // Expects a PortraitMaterialGen on the same object as the skinned mesh renderer.
            portraitGen.skinMeshRenderer.gameObject.GetComponent<PortraitMaterialGen>().Randomize();


            // Each slider gets a random value inside its own min and max.
            browOffsetYSlider.value = UnityEngine.Random.Range(browOffsetYSlider.minValue, browOffsetYSlider.maxValue);
            browOffsetZSlider.value = UnityEngine.Random.Range(browOffsetZSlider.minValue, browOffsetZSlider.maxValue);
            noseBridgeScaleSlider.value = UnityEngine.Random.Range(noseBridgeScaleSlider.minValue, noseBridgeScaleSlider.maxValue);
            noseTipScaleSlider.value = UnityEngine.Random.Range(noseTipScaleSlider.minValue, noseTipScaleSlider.maxValue);
            chinScaleSlider.value = UnityEngine.Random.Range(chinScaleSlider.minValue, chinScaleSlider.maxValue);
            cheekOffsetYSlider.value = UnityEngine.Random.Range(cheekOffsetYSlider.minValue, cheekOffsetYSlider.maxValue);
            eyeWidthSlider.value = UnityEngine.Random.Range(eyeWidthSlider.minValue, eyeWidthSlider.maxValue);
            jawWidthSlider.value = UnityEngine.Random.Range(jawWidthSlider.minValue, jawWidthSlider.maxValue);

        }

    /// <summary>
    /// Position offsets are stored directly: a value of 0.01 moves the brow 0.01 along local Z from
    /// its origin.
    /// </summary>
    public void offsetBrowZ(float val)
    {
        this.browOffset.z = 0f + val;
        Debug.Log(val);
    }

    public void offsetBrowY(float val)
    {
        this.browOffset.y = 0f + val;
    }

    /// <summary>
    /// Scale offsets are stored as 1 plus the slider value, so 0 leaves the part at base size and
    /// -0.2 shrinks it to 0.8.
    /// </summary>
    public void offsetNoseBridgeScale(float val)
    {
        this.noseBridgeOffsetScale = 1f + val; 
    }

    public void offsetNoseTipScale(float val)
    {
       this.noseTipOffsetScale = 1f + val;
    }

    public void offsetChinScale(float val)
    {
       this.chinOffsetScale = 1f + val;
    }

    public void offsetCheekY(float val)
    {
        this.cheekOffset.y = 0f + val;
    }

    public void offsetEyeWidth(float val)
    {
       this.eyeWidthOffsetScale = 1f + val;
    }

    public void offsetJawWidth(float val)
    {
       this.jawWidthOffsetScale = 1f + val;
    }
}


}
