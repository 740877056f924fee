/*
 * Extends the tag-keyed object store with a GUID and a record of which tags hold star systems, so
 * save code can Dehydrate and Rehydrate those entries through the handler. SetObject records the
 * tag when the object is a StarSystem or derived type, then stores it as usual; ClearContext
 * empties the record, then the store.
 */
using BattleTech.Save;
using BattleTech.Save.Test;
using BattleTech.StringInterpolation;

namespace BattleTech
{
    public class ContractContext : GameContext, IGuid
    {
        bool initialized = true;
        private SimGameContext.StarSystemHandler starSystems = new SimGameContext.StarSystemHandler();
        public string GUID { get; private set; }

        public ContractContext()
            : base() { }

        /// <summary>
        /// Field initializers run before the base constructor, so entries copied there pass through
        /// the overridden SetObject with the handler already created, and copied star systems get
        /// recorded.
        /// </summary>
        public ContractContext(GameContext gameContext)
            : base(gameContext) { }

        public void SetGuid(string newGuid)
        {
            this.GUID = newGuid;
        }

        public override void SetObject(GameContextObjectTagEnum objectTag, object obj)
        {
            if (!initialized)
            {
                base.SetObject(objectTag, obj);
                return;
            }

            if (obj != null && typeof(StarSystem).IsAssignableFrom(obj.GetType()))
                starSystems.Add(objectTag);

            base.SetObject(objectTag, obj);
        }

        public override void ClearContext()
        {
            starSystems.Clear();
            base.ClearContext();
        }

        public void Dehydrate(SimGameState simState, SimGameSave simGameSave, SerializableReferenceContainer references)
        {
            starSystems.Dehydrate(simState, this, simGameSave, references);
        }

        public void Rehydrate(SimGameState simState, SimGameSave simGameSave, SerializableReferenceContainer references)
        {
            starSystems.Rehydrate(simState, this, simGameSave, references);
        }
    }
}
