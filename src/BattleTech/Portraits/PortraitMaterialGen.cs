/*
 * Picks and applies the head material's look: complexion textures, hair, stubble and eyebrow
 * masks, plus skin, eye and hair colors. Randomize first draws indices and colors, then
 * SetMaterialValues writes them into the first shared material of the target renderer. That
 * changes the material for every renderer sharing it. With ExecuteInEditMode, OnValidate reapplies
 * the current inspector values whenever they change in the editor.
 */
using System;
using UnityEngine;

namespace BattleTech.Portraits
{
    [ExecuteInEditMode]
    public class PortraitMaterialGen : MonoBehaviour
    {
        public SkinnedMeshRenderer targetHead;

        /// <summary>
        /// These counts size the texture arrays and bound the random draws; each chosen index must
        /// stay within its array's length.
        /// </summary>
        private static readonly int numComplexion = 2;
        private static readonly int numHair = 2;
        private static readonly int numBeard = 5;
        private static readonly int numEyebrow = 2;

        [Range(0, 1)] public int complexion;
        [Range(0, 1)] public int hair;
        [Range(0, 4)] public int stubble;
        [Range(0, 1)] public int eyebrows;

        public Texture2D[] complexionAlbedos = new Texture2D[numComplexion];
        public Texture2D[] complexionSmoothness = new Texture2D[numComplexion];
        public Texture2D[] complexionNormals = new Texture2D[numComplexion];

        public Texture2D[] hairMasks = new Texture2D[numHair];
        public Texture2D[] stubbleMasks = new Texture2D[numBeard];
        public Texture2D[] eyeBrowMasks = new Texture2D[numEyebrow];

        /// <summary>
        /// Defaults read the static tone tables below; static fields are initialized before any
        /// instance is built, so declaration order does not matter here.
        /// </summary>
        public Color skinTone = skinTones[3];
        public Color eyeTone = eyeTones[1];
        public Color hairTone = hairTones[3];

        private static readonly Color[] skinTones = new Color[]
        {
            new Color(203 / 255f, 151 / 255f, 128 / 255f), new Color(176 / 255f, 124 / 255f, 101 / 255f),
            new Color(161 / 255f, 111 / 255f, 82 / 255f), new Color(84 / 255f, 62 / 255f, 44 / 255f)
        };

        private static readonly Color[] eyeTones = new Color[]
        {
            new Color(114 / 255f, 169 / 255f, 188 / 255f), new Color(124 / 255f, 75 / 255f, 37 / 255f),
            new Color(120 / 255f, 139 / 255f, 135 / 255f), new Color(103 / 255f, 167 / 255f, 135 / 255f)
        };

        private static readonly Color[] hairTones = new Color[]
        {
            new Color(92 / 255f, 92 / 255f, 92 / 255f), new Color(161 / 255f, 137 / 255f, 101 / 255f),
            new Color(71 / 255f, 43 / 255f, 20 / 255f), new Color(49 / 255f, 41 / 255f, 32 / 255f)
        };

        /// <summary>
        /// Integer Range excludes its max, so complexion, hair and eyebrows come out 0 or 1 and
        /// stubble 0 to 4, matching the Range attributes.
        /// </summary>
        private void RandomizeValues()
        {
            this.complexion = UnityEngine.Random.Range(0, numComplexion);
            this.hair = UnityEngine.Random.Range(0, numHair);
            this.stubble = UnityEngine.Random.Range(0, numBeard);
            this.eyebrows = UnityEngine.Random.Range(0, numEyebrow);
            int skinTone = UnityEngine.Random.Range(0, PortraitMaterialGen.skinTones.Length);
            Debug.Log(skinTone);

            float shadeEye = UnityEngine.Random.Range(0.9f, 1.1f);
            float shadeHair = UnityEngine.Random.Range(0.9f, 1.1f);
            // The two darker skin tones, indices 2 and 3, restrict eye and hair colors, while the
            // lighter ones may draw any entry. Each chosen color is scaled by a factor between 0.9
            // and 1.1.
            if (skinTone > 1)
            {
                this.eyeTone = eyeTones[1] * shadeEye;
                this.hairTone = hairTones[UnityEngine.Random.Range(2, 3)] * shadeHair;
            }
            else
            {
                this.eyeTone = eyeTones[UnityEngine.Random.Range(0, eyeTones.Length)] * shadeEye;
                this.hairTone = hairTones[UnityEngine.Random.Range(0, hairTones.Length)] * shadeHair;
            }
            
            this.skinTone = skinTones[skinTone];
        }

        /// <summary>
        /// Falls back to this object's own SkinnedMeshRenderer when no target head is set.
        /// </summary>
        private void SetMaterialValues()
        {
            if (this.targetHead == null)
            {
                this.targetHead = GetComponent<SkinnedMeshRenderer>();
            }

            Material mat = this.targetHead.sharedMaterials[0];

            mat.SetColor("_Color", this.skinTone);
            mat.SetColor("_EyeColor", this.eyeTone);
            mat.SetColor("_HairColor", this.hairTone);
            mat.SetTexture("_MainTex", this.complexionAlbedos[this.complexion]);
            mat.SetTexture("_MetallicGlossMap", this.complexionSmoothness[this.complexion]);
            mat.SetTexture("_BumpMap", this.complexionNormals[this.complexion]);
            mat.SetTexture("_HairMask", this.hairMasks[this.hair]);
            mat.SetTexture("_StubbleMask", this.stubbleMasks[this.stubble]);
            mat.SetTexture("_EyebrowMask", this.eyeBrowMasks[this.eyebrows]);
        }

        public void Randomize()
        {
            this.RandomizeValues();
            this.SetMaterialValues();
        }

        private void OnValidate()
        {
            this.SetMaterialValues();
        }
    }
}
