/*
 * Snapshots a DescriptionDef's ten descriptive values (id, name, details, icon, cost, rarity,
 * purchasable flag, manufacturer, model and UI name) into private fields marked for save-game
 * serialization, and later rebuilds a DescriptionDef from them. The public constructor copies from
 * a live def, and GetDescriptionDef turns the stored values back into a def. The parameterless
 * constructor is private and sets nothing, so an instance made through it holds only default
 * values until its fields are filled.
 */
using BattleTech.Serialization;

namespace BattleTech
{
    [SerializableContract("DescriptionDefSerializer")]
    public class DescriptionDefSerializer
    {
        [SerializableMember(SerializationTarget.SaveGame)] 
        private string id;

        [SerializableMember(SerializationTarget.SaveGame)] 
        private string name;

        [SerializableMember(SerializationTarget.SaveGame)] 
        private string details;

        [SerializableMember(SerializationTarget.SaveGame)] 
        private string icon;

        [SerializableMember(SerializationTarget.SaveGame)]
        private int cost;

        [SerializableMember(SerializationTarget.SaveGame)] 
        private float rarity;

        [SerializableMember(SerializationTarget.SaveGame)] 
        private bool purchasable;

        [SerializableMember(SerializationTarget.SaveGame)] 
        private string manufacturer;

        [SerializableMember(SerializationTarget.SaveGame)] 
        private string model;

        [SerializableMember(SerializationTarget.SaveGame)] 
        private string uiName;

        /// <summary>
        /// The def argument is dereferenced at once, so a null def throws here; every field is
        /// copied as-is, with no validation or trimming.
        /// </summary>
        public DescriptionDefSerializer(DescriptionDef def)
        {
            id = def.Id;
            name = def.Name;
            details = def.Details;
            icon = def.Icon;
            cost = def.Cost;
            rarity = def.Rarity;
            purchasable = def.Purchasable;
            manufacturer = def.Manufacturer;
            model = def.Model;
            uiName = def.UIName;
        }

        private DescriptionDefSerializer()
        {

        }

        public DescriptionDef GetDescriptionDef()
        {
            // Arguments are passed positionally, so their order must match the DescriptionDef
            // constructor's parameter order, and each call returns a new def.
            return new DescriptionDef(id, name, details, icon, cost, rarity, purchasable, manufacturer, model, uiName);
        }
    }
}
