namespace BattleTech
{
    /// <summary>
    /// The value of a behaviour variable that no scope defines: 0, false or an empty string. It is one shared,
    /// read-only instance, so setting it changes nothing.
    /// </summary>
    public class DefaultBehaviorVariableValue : BehaviorVariableValue
    {
        private static readonly DefaultBehaviorVariableValue singleton = new DefaultBehaviorVariableValue();

        private DefaultBehaviorVariableValue()
        {
        }

        public static DefaultBehaviorVariableValue GetSingleton()
        {
            return singleton;
        }

        public override float FloatVal { get { return 0f; } set { } }

        public override int IntVal { get { return 0; } set { } }

        public override bool BoolVal { get { return false; } set { } }

        public override string StringVal { get { return string.Empty; } set { } }
    }
}
