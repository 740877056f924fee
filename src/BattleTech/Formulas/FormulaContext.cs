namespace BattleTech.Formulas
{
    using ZENVORIA.Formulas;

    /// <summary>
    /// A class of all classes that effect formulas in a Dependency Injection sort of way.
    /// </summary>
    public class FormulaContext
    {
        /// <summary>
        /// An enum of objects that have fields that can effect formula.
        /// </summary>
        public enum GameField
        {
            /// <summary>
            /// An enum value of a game field mapped to <see cref="BattleTech.MechDef"/>.
            /// </summary>
            MechCost,

            /// <summary>
            /// An enum value of a game field mapped to <see cref="BattleTech.MechDef"/>.
            /// </summary>
            MechChassis,

            /// <summary>
            /// An enum value of a game field mapped to <see cref="BattleTech.PilotDef"/>.
            /// </summary>
            PilotDetail,

            /// <summary>
            /// An enum value of a game field mapped to <see cref="BattleTech.Designed.EncounterLayerParent"/>
            /// or subclass thereof.
            /// </summary>
            EncounterDifficulty
        }

        /// <summary>
        /// A static method for populating a <see cref="Formula"/>'s register with the new context.
        /// </summary>
        /// <param name="formula">The <see cref="Formula"/> to populate.</param>
        /// <param name="fieldType">The <see cref="GameField"/> this item corresponds to.</param>
        /// <param name="idx">The register index for this value.</param>
        /// <param name="mDef">The <see cref="MechDef"/> this information comes from.</param>
        public static void PopulateBinding(Formula formula, GameField fieldType, int idx, MechDef mDef)
        {
            // Only MechCost and MechChassis are read from a MechDef. Any other field leaves its
            // register unchanged.
            switch (fieldType)
            {
                case GameField.MechCost:
                    var cost = mDef.Description.Cost;
                    formula.SetRegister(idx, cost);
                    break;

                case GameField.MechChassis:
                    var chassis = mDef.ChassisID;
                    formula.SetRegister(idx, chassis);
                    break;
            }
        }

        /// <summary>
        /// A static method for populating a <see cref="Formula"/>'s register with the new context.
        /// </summary>
        /// <param name="formula">The <see cref="Formula"/> to populate.</param>
        /// <param name="fieldType">The <see cref="GameField"/> this item corresponds to.</param>
        /// <param name="idx">The register index for this value.</param>
        /// <param name="pDef">The <see cref="PilotDef"/> this information comes from.</param>
        public static void PopulateBinding(Formula formula, GameField fieldType, int idx, PilotDef pDef)
        {
            // Only PilotDetail is read from a PilotDef. A formula that binds both mech and pilot
            // fields needs both overloads applied to fill every register.
            if (fieldType == GameField.PilotDetail)
            {
                var details = pDef.Description.Details;
                formula.SetRegister(idx, details);
            }
        }

        /// <summary>
        /// Populates a <see cref="Formula"/>'s register with the new <see cref="MechDef"/>.
        /// </summary>
        /// <param name="formula">The <see cref="Formula"/> to populate.</param>
        /// <param name="def">The <see cref="MechDef"/> a formula should be populated from.</param>
        public static void ApplyContextToBindings(Formula formula, MechDef def)
        {
            // A formula with no bindings is left as it is.
            if (formula.bindings == null)
            {
                return;
            }

            for (int i = 0; i < formula.bindings.Count; i++)
            {
                // Every binding must be a GameFieldBindingPair. Any other kind casts to null here
                // and is then dereferenced on the next line.
                var binding = formula.bindings[i] as GameFieldBindingPair;
                // fieldMapping holds the enum as an int, so it is cast back before dispatch.
                PopulateBinding(formula, (GameField)binding.fieldMapping, binding.registerIndex, def);
            }
        }

        /// <summary>
        /// Populates a <see cref="Formula"/>'s register with the new <see cref="PilotDef"/>.
        /// </summary>
        /// <param name="formula">The <see cref="Formula"/> to populate.</param>
        /// <param name="def">The <see cref="PilotDef"/> a formula should be populated from.</param>
        public static void ApplyContextToBindings(Formula formula, PilotDef def)
        {
            if (formula.bindings == null)
            {
                return;
            }

            for (int i = 0; i < formula.bindings.Count; i++)
            {
                var binding = formula.bindings[i] as GameFieldBindingPair;
                PopulateBinding(formula, (GameField)binding.fieldMapping, binding.registerIndex, def);
            }
        }
    }
}
