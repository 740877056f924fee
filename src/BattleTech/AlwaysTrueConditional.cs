/*
 * A design conditional that passes every evaluation and logs the pass under the response name; its
 * size, save and load add nothing to the base serialization.
 */
using BattleTech.Serialization;

namespace BattleTech
{
	[SerializableContract("AlwaysTrueConditional")]
	public class AlwaysTrueConditional: Framework.DesignConditional
	{
		public override bool Evaluate(MessageCenterMessage message, string responseName)
		{
			// The base result is discarded, so only the base call's side effects matter here.
			base.Evaluate(message, responseName);
			LogEvaluationPassed("Always true is always true.", responseName);
			return true;
		}

		public override int Size()
		{
			return base.Size();
		}

		public override void Save(ZENVORIA.Util.SerializationStream stream)
		{
			base.Save(stream);
		}

		public override void Load(ZENVORIA.Util.SerializationStream stream)
		{
			base.Load(stream);
		}
	}
}
