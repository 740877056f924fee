/*
 * Wraps a CombatGameState so the combat state travels as an OnInitializeContract message. Size,
 * ShouldSave, Save and Load delegate to that state instead of to the base class, so the stream
 * holds only combat data and no base message fields. Load fills the existing combat object in
 * place, which means the message must be built around a non-null state before loading.
 */
using ZENVORIA.Util;
using BattleTech;

namespace BattleTech
{
    public class InitializeContractMessage : MessageCenterMessage
    {
        public readonly CombatGameState combat;

        public override MessageCenterMessageType MessageType
        {
            get
            {
                return MessageCenterMessageType.OnInitializeContract;
            }
        }

        public InitializeContractMessage(CombatGameState combat)
        {
            this.combat = combat;
        }

        public override int Size()
        {
            return combat.Size();
        }

        public override bool ShouldSave()
        {
            return combat.ShouldSave();
        }

        public override void Save(SerializationStream stream)
        {
            combat.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            combat.Load(stream);
        }

        /// <summary>
        /// Does nothing here: there is no base call and no call into combat.
        /// </summary>
        public override void LoadComplete()
        {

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
            return JSONSerializationUtility.ToJSON(new InitializeContractMessage(null));
        }
    }
}
