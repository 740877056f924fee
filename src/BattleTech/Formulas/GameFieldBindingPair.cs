using ZENVORIA.Formulas;

namespace BattleTech.Formulas
{
    /// <summary>
    /// Defines constructor methods for <see cref="BattleTech.Formulas.FormulaContext"/> enums.
    /// </summary>
    public class GameFieldBindingPair : BindingPair
    {
        /// <summary>
        /// A constructor method for game field binding pairs.
        /// </summary>
        /// <param name="field">The game field this pair binds to.</param>
        public GameFieldBindingPair(FormulaContext.GameField field)
        {
            // The enum is kept as its int value. ApplyContextToBindings casts it back to
            // GameField.
            this.fieldMapping = (int)field;
        }
    }
}
