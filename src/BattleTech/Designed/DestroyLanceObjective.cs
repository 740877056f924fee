/*
 * Completes once every unit of one lance, named by the lanceToDestroy spawner reference, is dead.
 * GetTargetUnits resolves the spawner through the combat item registry by GUID and collects the
 * combatants tied to that lance's GUID. UpdateCounts turns that list into total, dead and alive
 * counts, which feed both the success check and the progress text. Actor-destroyed messages only
 * queue a check, failure is never reported, and only the spawner reference is saved.
 */
using BattleTech;
using BattleTech.Framework;
using BattleTech.Serialization;
using BattleTech.UI;
using ZENVORIA;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace BattleTech.Designed
{
    [SerializableContract("DestroyLanceObjective")]
    public class DestroyLanceObjective : ObjectiveGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        public LanceSpawnerRef lanceToDestroy = new LanceSpawnerRef();
        
        /// <summary>
        /// Set by UpdateCounts from the lance's current combatants; alive is always total minus
        /// dead.
        /// </summary>
        private int lanceActorsTotal;
        private int lanceActorsDead;
        private int lanceActorsAlive;

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnActorDestroyed, this.OnActorDestroyed);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            messageMemory.Subscribe(MessageCenterMessageType.OnActorDestroyed, OnActorDestroyed, shouldAdd);
            base.SubscribeToMessages(shouldAdd);
        }

        public override Localize.Text GetProgressText()
        {
            Localize.Text ret = base.GetProgressText();
            ret.Replace("[lanceActorsTotal]", this.lanceActorsTotal.ToString());
            // Each count is published under two placeholder names, so text written for the
            // kill-count objectives also fills in here.
            ret.Replace("[numberOfUnitsToKill]", this.lanceActorsTotal.ToString());
            ret.Replace("[lanceActorsDead]", this.lanceActorsDead.ToString());
            ret.Replace("[killedUnitsSoFar]", this.lanceActorsDead.ToString());
            ret.Replace("[lanceActorsAlive]", this.lanceActorsAlive.ToString());
            // A lance with zero units gives 0/0, which is NaN; that is replaced by 0 so the text
            // reads 0 percent. Two dead of four gives 50 percent.
            float fractionDead = (float)this.lanceActorsDead / this.lanceActorsTotal;
            if (float.IsNaN(fractionDead))
            {
                fractionDead = 0f;
            }
            ret.Replace("[percentageComplete]", (fractionDead).ToString("P0", CultureInfo.InvariantCulture));

            return ret;
        }

        public override bool CheckForSuccess()
        {
            base.CheckForSuccess();
            // An empty lance has 0 alive and so counts as destroyed.
            if (this.lanceActorsAlive == 0)
            {
                LogObjective($"Objective successful: lanceActorsAlive[{this.lanceActorsAlive}] == 0");
                return true;
            }
            return false;
        }

        public override bool CheckForFailure()
        {
            base.CheckForFailure();
            // Not ever necessary
            return false;
        }

        public override List<ICombatant> GetTargetUnits()
        {
            // The spawner is looked up by GUID on every call. No tags are required; the lance GUID
            // from the resolved spawner selects the units.
            LanceSpawnerGameLogic logic = Combat.ItemRegistry.GetItemByGUID<LanceSpawnerGameLogic>( this.lanceToDestroy.EncounterObjectGuid );
            return GetTaggedCombatants( Combat, new TagSet(), logic.LanceGuid );
        }

        public override void UpdateCounts()
        {
            base.UpdateCounts();
            List<ICombatant> targetUnits = GetTargetUnits();
            this.lanceActorsTotal = targetUnits.Count;
            this.lanceActorsDead = targetUnits.FindAll((ICombatant x) => x.IsDead).Count;
            this.lanceActorsAlive = this.lanceActorsTotal - this.lanceActorsDead;
        }

        private void OnActorDestroyed(MessageCenterMessage message)
        {
            QueueCheckObjective();
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> baseValidation = base.Validate(encounterObjectDict);
            // Validation of the lance reference is delegated to LanceSpawnerRef, which checks it
            // against the encounter objects.
            baseValidation.AddRange(this.lanceToDestroy.Validate(encounterObjectDict, this, DisplayName, nameof(this.lanceToDestroy)));
            return baseValidation;
        }

        public override int Size()
        {
            // The base data followed by the spawner reference, matching the order used by Save and
            // Load.
            return base.Size() + this.lanceToDestroy.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
            this.lanceToDestroy.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
            this.lanceToDestroy.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON(new DestroyLanceObjective());
        }
    }
}
