using BattleTech.Serialization;

namespace BattleTech
{
	/// <summary>
	/// Clears every magic knowledge (targets the unit knows about without seeing them) of the scope it is issued to. It carries no data.
	/// </summary>
	[SerializableContract("ResetMagicKnowledgeAIOrder")]
	public class ResetMagicKnowledgeAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.ResetMagicKnowledge;
			}
		}
	}
}
