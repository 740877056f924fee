/*
 * Holds one emblem texture and the slot it belongs to, both serialized so they can be set in the
 * inspector or through the constructor.
 */
using UnityEngine;

namespace BattleTech.Rendering.MechCustomization
{
    [System.Serializable]
    public class MechEmblemScheme
    {
        public enum EmblemSetting
        {
            first,
            second,
            third,
            fourth,
            fifth,
            sixth
        }

        [SerializeField]
        private Texture2D _emblemTex0;
        [SerializeField]
        private EmblemSetting _slot;

        public Texture2D emblemTex0
        {
            get
            {
                // Unity's overloaded equality also treats a destroyed texture as null, so a
                // missing or destroyed emblem becomes the built-in black texture, and that
                // replacement is cached in the field.
                if (_emblemTex0 == null)
                {
                    _emblemTex0 = Texture2D.blackTexture;
                }
                return _emblemTex0;
            }
        }

        public EmblemSetting slot
        {
            get
            {
                return _slot;
            }
        }

        public MechEmblemScheme(Texture2D logoTexture, EmblemSetting emblemSlot)
        {
            _emblemTex0 = logoTexture;
            _slot = emblemSlot;
        }
    }
}
