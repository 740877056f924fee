/*
 * Triggering this result queues a destroy message for every combatant that carries all of
 * requiredTags. Combatants are found through ObjectiveGameLogic.GetTaggedCombatants on the current
 * combat. Each message names EncounterLayerData.MapLogicGuid as its sender and the combatant's
 * GUID as its target. Size, Save and Load add nothing of their own beyond the base class.
 */
namespace BattleTech.Framework
{
    using System.Collections.Generic;
    using BattleTech.Serialization;
    using ZENVORIA.Collections;
    using ZENVORIA.Util;
    using UnityEngine;

    [SerializableContract("KillCombatantsWithTagResult")]
    public class KillCombatantsWithTagResult : DesignResult
    {
        public KillCombatantsWithTagResult() { }
        [SerializableMember(SerializationTarget.All)][Tooltip("The unit or building must have all of these tags to be identified.")] public TagSet requiredTags = new TagSet();
		public override void Trigger(MessageCenterMessage inMessage, string triggeringName)
		{
			base.Trigger(inMessage, triggeringName);
			// With no matching combatant the list is empty and nothing is queued.
			List<ICombatant> combatantsWithTag = ObjectiveGameLogic.GetTaggedCombatants(combat, this.requiredTags);
			for (int i = 0; i < combatantsWithTag.Count; i++)
			{
                // Destruction is requested through the load-aware message queue rather than
                // performed here. The actors therefore go away when the queued message is handled,
                // not during Trigger.
                EncounterLayerParent.EnqueueLoadAwareMessage(new DestroyActorMessage(EncounterLayerData.MapLogicGuid, combatantsWithTag[i].GUID));
			}
		}

		public override void SaveSerialBoxData()
		{
			base.SaveSerialBoxData();
		}

		public override void LoadSerialBoxData()
		{
			base.LoadSerialBoxData();
		}

		public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject, string containingObjectName)
		{
			return base.Validate(encounterObjectDict, containingObject, containingObjectName);
		}

		public override int Size()
		{
			int size = base.Size();
			return size;
		}

		public override bool ShouldSave()
		{
			return true;
		}

		public override void Save(SerializationStream stream)
		{
			base.Save(stream);
		}

		public override void Load(SerializationStream stream)
		{
			base.Load(stream);
		}

		/// <summary>
		/// Left empty, so this override does not run the base LoadComplete.
		/// </summary>
		public override void LoadComplete()
		{
		}
	}
}
