/*
 * A Text that never translates: both ToString overloads force localize to false, so parts still
 * format their args but skip Strings.T.
 */
using BattleTech;
using UnityEngine;

namespace Localize
{
    public class NonLocalizableText : Localize.Text
    {
        public NonLocalizableText(string text, params object[] args) : base(text, args)
        {
        }

        public override string ToString()
        {
            return this.ToString(false);
        }
        public override string ToString(bool localize = true)
        {
            return base.ToString(false);
        }
    }
}
