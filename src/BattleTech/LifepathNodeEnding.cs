/*
 * Plain data for one node ending: its description, requirements, a weight, tags for the next node,
 * and a flag that marks an end.
 */
namespace BattleTech
{
	public class LifepathNodeEnding
	{
		public DescriptionDef Description;

		public RequirementDef Requirements;

		public int Weight;

		public ZENVORIA.Collections.TagSet NextNodeTags;

		public bool EndNode;
	}
}
