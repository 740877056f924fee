using BattleTech;

namespace ZENVORIA.Util
{
    /// <summary>
    /// Number helpers for the design conditionals.
    /// </summary>
    public static class MathUtils
    {
        /// <summary>
        /// True when left op right holds, e.g. (3, GreaterThan, 2) is true.
        /// </summary>
        public static bool EvaluateComparison(int left, Operator op, int right)
        {
            switch (op)
            {
                case Operator.Equal:
                    return left == right;
                case Operator.NotEqual:
                    return left != right;
                case Operator.LessThan:
                    return left < right;
                case Operator.GreaterThan:
                    return left > right;
                case Operator.LessThanOrEqual:
                    return left <= right;
                case Operator.GreaterThanOrEqual:
                    return left >= right;
            }
            return false;
        }

        /// <summary>
        /// The operator as it is written in a log line, e.g. "&gt;=".
        /// </summary>
        public static string GetSymbolText(Operator op)
        {
            switch (op)
            {
                case Operator.Equal:
                    return "==";
                case Operator.NotEqual:
                    return "!=";
                case Operator.LessThan:
                    return "<";
                case Operator.GreaterThan:
                    return ">";
                case Operator.LessThanOrEqual:
                    return "<=";
                case Operator.GreaterThanOrEqual:
                    return ">=";
            }
            return op.ToString();
        }
    }
}
