namespace Localize
{
    /// <summary>
    /// A format argument that is shown as it is (a name, a number), never looked up for translation.
    /// </summary>
    public class NonLocalizeableArg
    {
        public object arg;

        public override string ToString()
        {
            return arg == null ? string.Empty : arg.ToString();
        }
    }
}
