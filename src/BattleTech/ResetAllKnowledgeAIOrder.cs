using BattleTech.Serialization;

namespace BattleTech
{
	/// <summary>
	/// Clears all the scope's behaviour variables, target records and magic knowledge, and leaves the unit not alerted. It carries no data.
	/// </summary>
	[SerializableContract("ResetAllKnowledgeAIOrder")]
	public class ResetAllKnowledgeAIOrder : AIOrder
	{
		public override AIOrder.OrderTypeEnum OrderType
		{
			get
			{
				return AIOrder.OrderTypeEnum.ResetAllKnowledge;
			}
		}
	}
}
