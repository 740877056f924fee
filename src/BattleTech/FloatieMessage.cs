/*
 * Carries a floating text event between an attacker GUID and a target GUID through the message
 * center, holding a localizable Text, a font size, a MessageNature category and three float
 * components vX, vY and vZ. Each string constructor wraps the string in a Text and chains to its
 * Text counterpart. The short forms chain to the full form with font size 1 and zero components.
 * JSON goes through JSONSerializationUtility on the whole object, while the Save, Load and
 * LoadComplete hooks only defer to the base message.
 */
using System;
using ZENVORIA.Util;
using Localize;

namespace BattleTech
{
    public class FloatieMessage : EncounterObjectMessage
    {
        public enum MessageNature
        {
            NotSet,
            Buff,
            Debuff,
            Neutral,
            Miss,
            MeleeMiss,
            Dodge,
            ArmorDamage,
            StructureDamage,
            PilotInjury,
            CriticalHit,
            ComponentDestroyed,
            LocationDestroyed,
            Fall,
            Death,
            AIDebug,
            Removal,
            Suppression,
            Inspiration,
            /// <summary>
            /// RangedMissShort and RangedMissLong take Miss's underlying value, so they compare
            /// equal to Miss and to each other, and a switch cannot list them as separate case
            /// labels.
            /// </summary>
            RangedMissShort = Miss,
            RangedMissLong = Miss
        }

        public Text text;
        public float fontSize;
        public MessageNature nature;
        public float vX;
        public float vY;
        public float vZ;

        public override MessageCenterMessageType MessageType => MessageCenterMessageType.FloatieMessage;

        public FloatieMessage(string attackerGuid, string targetGuid, string text, float fontSize, MessageNature nature,
            float vX, float vY, float vZ) : this(attackerGuid, targetGuid, new Text(text), fontSize, nature, vX, vY, vZ)
        {
        }

        public FloatieMessage(string attackerGuid, string targetGuid, Text text, float fontSize, MessageNature nature,
            float vX, float vY, float vZ) : base(attackerGuid, targetGuid)
        {
            SetText(text);
            this.fontSize = fontSize;
            this.nature = nature;
            this.vX = vX;
            this.vY = vY;
            this.vZ = vZ;
        }

        /// <summary>
        /// The constructor also stores its text through this method, so both paths assign the field
        /// the same way.
        /// </summary>
        public void SetText(Text text)
        {
            this.text = text;
        }

        public FloatieMessage(string attackerGuid, string targetGuid, string text, MessageNature nature) :
            this(attackerGuid, targetGuid, new Text(text), nature)
        {
        }

        /// <summary>
        /// Fills in font size 1 and vX, vY and vZ of 0.
        /// </summary>
        public FloatieMessage(string attackerGuid, string targetGuid, Text text, MessageNature nature) :
            this(attackerGuid, targetGuid, text, 1, nature, 0, 0, 0)
        {
            // This check runs only after the chained constructor has finished. It rejects Miss
            // (which also covers RangedMissShort and RangedMissLong), ArmorDamage and
            // StructureDamage, so these natures need the full constructor with an explicit size
            // and components. MeleeMiss and Dodge have their own values and pass.
            if (nature == MessageNature.Miss || nature == MessageNature.ArmorDamage ||
                nature == MessageNature.StructureDamage)
                throw new ArgumentException("Cannot use short constructor for hit/miss floaties!");
        }

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return base.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override void LoadComplete()
        {
            base.LoadComplete();
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Builds a sample with placeholder GUIDs and text, size 1, NotSet and zero components,
        /// which shows the serialized shape.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new FloatieMessage("templateGUID", "templateGUID", "templateString", 1,
                MessageNature.NotSet, 0, 0, 0));
        }
    }
}
