/*
 * Represents one ammunition-type enum value, built straight from a generic enum row with no fields
 * of its own. GetEnumType ties it to AmmunitionTypeEnumeration, and GetEmptyEnumValue supplies a
 * blank instance.
 */
namespace BattleTech
{
    using System;
    using BattleTech.Data;
    using fastJSON;
    using ZENVORIA.Util;

    public class AmmunitionTypeValue : EnumValue
    {
        public AmmunitionTypeValue()
        {
        }

        public AmmunitionTypeValue(EnumValue_MDD enumValueRow) : base(enumValueRow)
        {
        }

        public override String GetEnumType()
        {
            return AmmunitionTypeEnumeration.TypeName;
        }

        public override EnumValue GetEmptyEnumValue()
        {
            return new AmmunitionTypeValue();
        }
    }
}
