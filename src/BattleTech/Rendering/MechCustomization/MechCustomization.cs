using UnityEngine;

namespace BattleTech.Rendering.MechCustomization
{
    /// <summary>
    /// The paint of one unit model: the pattern textures it may wear, the chosen scheme (pattern and
    /// three colour swatches), the emblem, and the six decal spots the emblem is baked onto.
    /// </summary>
    public class MechCustomization : MonoBehaviour
    {
        public Texture2D[] paintPatterns = new Texture2D[0];
        public MechPaintScheme paintScheme;
        public MechEmblemScheme emblemScheme;
        public int patternIndex;
        public Transform decal0;
        public Transform decal1;
        public Transform decal2;
        public Transform decal3;
        public Transform decal4;
        public Transform decal5;

        private MaterialPropertyBlock propertyBlock;

        /// <summary>Paints the heraldry's colours over the pattern named paintTextureId (or the current one) and bakes its logo.</summary>
        public void ApplyHeraldry(HeraldryDef heraldryDef, string paintTextureId)
        {
            if (heraldryDef == null)
            {
                return;
            }
            int index = patternIndex;
            for (int i = 0; paintPatterns != null && i < paintPatterns.Length; i++)
            {
                if (paintPatterns[i] != null && paintPatterns[i].name == paintTextureId)
                {
                    index = i;
                    break;
                }
            }
            Texture2D pattern = paintPatterns != null && index >= 0 && index < paintPatterns.Length ? paintPatterns[index] : (paintScheme != null ? paintScheme.paintSchemeTex : null);
            patternIndex = index;
            paintScheme = new MechPaintScheme(pattern, heraldryDef.PrimaryMechColor, heraldryDef.SecondaryMechColor, heraldryDef.TertiaryMechColor);
            emblemScheme = new MechEmblemScheme(heraldryDef.TextureLogo, MechEmblemScheme.EmblemSetting.first);
            BakeEmblem();
        }

        /// <summary>Switches the scheme to pattern index, keeping its colours.</summary>
        public void SetPatternIndex(int index)
        {
            if (paintPatterns == null || index < 0 || index >= paintPatterns.Length)
            {
                return;
            }
            patternIndex = index;
            if (paintScheme == null)
            {
                paintScheme = new MechPaintScheme(paintPatterns[index], null, null, null);
            }
            else
            {
                paintScheme.SetPatternTexture(paintPatterns[index]);
            }
        }

        /// <summary>Hands the pattern, colours and emblem to the model's renderers.</summary>
        public void BakeEmblem()
        {
            if (propertyBlock == null)
            {
                propertyBlock = new MaterialPropertyBlock();
            }
            if (paintScheme != null && paintScheme.paintSchemeTex != null)
            {
                propertyBlock.SetTexture("_PaintScheme", paintScheme.paintSchemeTex);
            }
            if (emblemScheme != null)
            {
                propertyBlock.SetTexture("_Emblem", emblemScheme.emblemTex0);
            }
            foreach (Renderer meshRenderer in GetComponentsInChildren<Renderer>(true))
            {
                meshRenderer.SetPropertyBlock(propertyBlock);
            }
        }
    }
}
