/*
 * Holds a mech's description, chassis ID, tags, inventory and per-location loadouts in a form that
 * round-trips through JSONSerializationUtility. It can be built with placeholder defaults, from
 * explicit parts, or from an existing MechDef. FromJSON overwrites the fields of an existing
 * instance, while ToJSON serializes the current one.
 */
using ZENVORIA.Collections;
using ZENVORIA.Util;

namespace BattleTech
{
    public class MechEditorDef : IJsonTemplated
    {
        public int Version;

        public DescriptionDef Description { get; set; }

        public string ChassisID { get; set; }

        public TagSet MechTags { get; set; }
        public MechComponentRef[] inventory { get; set; }
        public LocationLoadoutDef[] Locations { get; set; }

        public MechEditorDef()
        {
            Version = 1;
            // A named placeholder description means a default instance never starts with a null
            // Description.
            Description = new DescriptionDef("Template", "", "", "", 0, 0.0f, false, "", "", "");
            ChassisID = "";
            // Empty arrays rather than null, so code that iterates a default instance needs no
            // null check.
            inventory = new MechComponentRef[0];
            Locations = new LocationLoadoutDef[0];
            MechTags = new TagSet();
        }

        /// <summary>
        /// Arguments are stored as given, with no null checks, and Version is always reset to 1.
        /// </summary>
        public MechEditorDef(DescriptionDef description, string chassisID, MechComponentRef[] inventory, LocationLoadoutDef[] locations, TagSet tagset)
        {
            Version = 1;
            Description = description;
            ChassisID = chassisID;
            this.inventory = inventory;
            Locations = locations;
            MechTags = tagset;
        }

        public MechEditorDef(MechDef mechDef)
        {
            // Version comes from the source MechDef, unlike the other constructors, which fix it
            // at 1.
            this.Version = mechDef.Version;
            this.Description = mechDef.Description;
            this.ChassisID = mechDef.ChassisID;
            this.inventory = mechDef.Inventory;
            this.MechTags = mechDef.MechTags;

            // Always eight entries, in the order head, right arm, right torso, center torso, left
            // torso, left arm, right leg, left leg, so an array index maps to that location.
            Locations = new LocationLoadoutDef[]
            {
                mechDef.GetLocationLoadoutDef(ChassisLocations.Head),
                mechDef.GetLocationLoadoutDef(ChassisLocations.RightArm),
                mechDef.GetLocationLoadoutDef(ChassisLocations.RightTorso),
                mechDef.GetLocationLoadoutDef(ChassisLocations.CenterTorso),
                mechDef.GetLocationLoadoutDef(ChassisLocations.LeftTorso),
                mechDef.GetLocationLoadoutDef(ChassisLocations.LeftArm),
                mechDef.GetLocationLoadoutDef(ChassisLocations.RightLeg),
                mechDef.GetLocationLoadoutDef(ChassisLocations.LeftLeg),
            };
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        public string GenerateJSONTemplate()
        {
            // The template is serialized from a fresh MechDef, not from a MechEditorDef.
            return JSONSerializationUtility.ToJSON(new MechDef());
        }
    }
}
