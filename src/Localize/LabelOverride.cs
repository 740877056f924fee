using UnityEngine;

namespace Localize
{
	/// <summary>
	/// Shows a serialized field in the editor's inspector under the given label instead of its
	/// field name.
	/// </summary>
	public class LabelOverride : PropertyAttribute
	{
		public readonly string label;

		public LabelOverride(string label)
		{
			this.label = label;
		}
	}
}
