/*
 * Pairs a tag string with a method name, both public fields set by the constructor.
 */
namespace BattleTech.StringInterpolation
{
	internal class TagToMethodBinding
	{
		public string tag;

		public string methodName;

		public TagToMethodBinding(string tag, string methodName)
		{
			this.tag = tag;
			this.methodName = methodName;
		}
	}
}
