/*
 * Models a jump jet as a mech component, built from a component reference that supplies its
 * definition and mount location.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("JumpJets")]
    public class Jumpjet : MechComponent
    {
        public Jumpjet(Mech parent, MechComponentRef mcRef, string UID)
        {
            this.parent = parent;
            // Without a parent, combat stays null and the location definition falls back to an
            // empty one.
            combat = parent != null ? parent.Combat : null;
            baseComponentRef = mcRef;
            mechComponentRef = mcRef;
            componentDef = mcRef.Def;
            location = (int)mcRef.MountedLocation;
            if (parent != null)
            {
                locationDef = parent.MechDef.GetChassisLocationDef(mcRef.MountedLocation);
            }
            else
            {
                locationDef = new LocationDef();
            }
            _uid = UID;
        }

        public Jumpjet()
        {
        }

        public JumpjetRepresentation jumpjetRep
        {
            get
            {
                // Null when the attached representation is some other type.
                return componentRep as JumpjetRepresentation;
            }
        }

        public override void InitStats()
        {
            base.InitStats();
        }
    }
}
