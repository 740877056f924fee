/*
 * Describes a person, such as a pilot or the commander: names, callsign, gender, age and faction.
 * It keeps the faction both as a string ID and as a legacy Faction enum, and it upgrades the enum
 * to the ID whenever the ID is empty or still the invalid default. GetLocalizedDetails turns
 * Details into localized text in one of three ways. Ids starting with PilotGen_ are parsed as
 * label/value pairs, the Id "commander" is parsed line by line, and any other Id keeps Details as
 * it is. The result is cached unless the person is the commander. The binary save format writes
 * the base fields and then first name, last name, callsign, gender name, faction ID and age, and
 * Load reads them back in that order.
 */
using System;
using UnityEngine;
using System.Xml.XPath;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using fastJSON;

namespace BattleTech
{
	[BattleTech.Serialization.SerializableContract("HumanDescriptionDef")]
	public class HumanDescriptionDef : BaseDescriptionDef {
		private FactionValue factionValue;
        /// <summary>
        /// Id prefix that isGenerated tests for.
        /// </summary>
        public const string PilotGenIdentifier = "PilotGen_";
		/// <summary>
		/// Exact Id that isCommander compares against. The comparison is case-sensitive.
		/// </summary>
		public const string CommanderIdentifier = "commander";
		/// <summary>
		/// Renders a label/value pair from generated details. Label "Age" and value " 30" become
		/// "&lt;b&gt;Age:&lt;/b&gt;  30" followed by a blank line.
		/// </summary>
		public const string PilotGenDetailFormatting = "<b>{0}:</b> {1}\n\n";
		public const string CommanderDetailFormatting = "{0} \n\n";

        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGameAndMetaData)]
        public string FirstName { get; private set; }

        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGameAndMetaData)]
        public string LastName { get; private set; }

        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGameAndMetaData)]
        public string Callsign { get; private set; }

        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGameAndMetaData)]
        public Gender Gender { get; private set; }

        /// <summary>
        /// Legacy faction enum, read only by UpgradeToDataDrivenEnums when factionID has no usable
        /// value.
        /// </summary>
        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGameAndMetaData)]
        private Faction Faction { get; set; }

        /// <summary>
        /// Resolves factionID the same way as HardpointDef.WeaponMountValue. The lookup is cached
        /// and repeated whenever the cached Name no longer matches the ID. The setter keeps the
        /// value and the ID in step.
        /// </summary>
        public FactionValue FactionValue {
            get {
                if (string.IsNullOrEmpty(this.factionID)) {
                    this.UpgradeToDataDrivenEnums();
                }
                if (this.factionValue == null || this.factionValue.Name != this.factionID) {
                    this.factionValue = FactionEnumeration.GetFactionByName(this.factionID);
                }
                return this.factionValue;
            }

            private set {
                this.factionValue = value;
                this.factionID = this.factionValue.Name;
            }
        }

        [BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGameAndMetaData)]
        public int Age { get; private set; }

        public bool isGenerated {
            get { return Id.StartsWith(PilotGenIdentifier); }
        }

		public bool isCommander {
			get { return Id.Equals(CommanderIdentifier); }
		}

		[BattleTech.Serialization.SerializableMember(BattleTech.Serialization.SerializationTarget.SaveGameAndMetaData)]
		[JsonSerialized]
		protected string factionID = FactionEnumeration.INVALID_DEFAULT_ID;

		/// <summary>
		/// Faction must not be null, because the FactionValue setter reads its Name.
		/// </summary>
		public HumanDescriptionDef(string Id, string Name, string FirstName, string LastName, string Callsign, Gender Gender, FactionValue Faction, int Age, string Details, string Icon) : base(Id, Name, Details, Icon) {
            this.FirstName = FirstName;
            this.LastName = LastName;
            this.Callsign = Callsign;
            this.Gender = Gender;
            this.FactionValue = Faction;
            this.Age = Age;

        }

        public HumanDescriptionDef(HumanDescriptionDef def) : base(def) {
            this.FirstName = def.FirstName;
            this.LastName = def.LastName;
            this.Callsign = def.Callsign;
            this.Gender = def.Gender;
            this.factionID = def.factionID;
            // Reading def.FactionValue may upgrade def's own ID first. The setter then rewrites
            // factionID from the resolved value's Name.
            this.FactionValue = def.FactionValue;
            this.Age = def.Age;
        }

        public HumanDescriptionDef() { } //For serialization purposes

        public string DisplayName
        {
            get
            {
                // With callsign "B", this returns "B". With a null or empty callsign it returns
                // the base Name.
                return !(string.IsNullOrEmpty(this.Callsign)) ? this.Callsign : this.Name;
            }
        }


        public string FullName()
        {
            // With first "A", callsign "B" and last "C", this returns A "B" C. Without a callsign
            // it returns A C.
            return (string.IsNullOrEmpty(this.Callsign)) ? string.Format("{0} {1}", this.FirstName, this.LastName) : string.Format("{0} \"{1}\" {2}", this.FirstName, this.Callsign, this.LastName);
        }

        public override string ToString()
        {
            return string.Format("[HumanDescriptionDef: Id={0}, Name={1}, Details={2}, Icon={3}, FirstName={4}, LastName={5}, Callsign={6}, Gender={7}, Faction={8}, Age={9}]", new object[10]{this.Id, this.Name, this.Details, this.Icon, this.FirstName, this.LastName, this.Callsign, this.Gender, this.FactionValue.Name, this.Age});
        }

        public void SetCallsign(string call)
        {
            this.Callsign = call;
        }

        public void SetFirstName(string first)
        {
            this.FirstName = first;
        }

        public void SetLastName(string last)
        {
            this.LastName = last;
        }

        public void SetGender(Gender gender)
        {
            this.Gender = gender;
        }


        public override Localize.Text GetLocalizedDetails() {
            // With null Details this returns empty text, and nothing is cached.
            if (this.Details == null) return new Localize.Text();

			// Use the same localized details as it was already parsed once.
			if (this.localizedDetails != null && this.detailsParsed && !this.isCommander) {
				// The cached result is reused only after one parse, and never for the commander,
				// whose details are re-parsed on every call.
				return new Localize.Text (this.localizedDetails);
			}


			string[] detailsArray = null;
			Localize.Text text = new Localize.Text();
			// PilotGen will place a "hack" that manages the description by adding important fields followed,  to be point at this <b>,:</b>, \n\n and this Environment.NewLine so we'll reuse it.
	        if (this.isGenerated) {
				// Splitting "<b>Age:</b> 30\n\n<b>Home:</b> X" and dropping empty entries gives
				// ["Age", " 30", "Home", " X"]. Even indexes are labels and odd indexes are
				// values.
				detailsArray = this.Details.Split (new string[] {Environment.NewLine, "<b>", ":</b>", "\n\n"}, StringSplitOptions.RemoveEmptyEntries);
				// Steps by two so that each iteration uses one label and its value.
				for (int i = 0; i < detailsArray.Length; i+=2) {
					text.Append (PilotGenDetailFormatting, new object[] { detailsArray [i], detailsArray [i+1] });
					}
			} else if (this.isCommander) {
				// Each entry is one line of commander text. A line is ended by "\r\n\n" or by the
				// platform newline.
				detailsArray = this.Details.Split (new string[] { "\r\n\n", Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
				for (int i = 0; i < detailsArray.Length; i++) {
					// Appends "\r\n" to each line and then passes it through
					// CommanderDetailFormatting, which adds a space and a blank line.
					text.Append (CommanderDetailFormatting, new object[]{ string.Format ("{0}{1}", detailsArray [i], "\r\n") } );
				}
			}else {
	            // Any other Id keeps Details unchanged, with no format arguments.
	            text.Append(this.Details, Array.Empty<object>());
	        }
			// The result is cached for later calls. The commander branch does not read this cache.
			detailsParsed = true;
			localizedDetails = new Localize.Text (text);
			return text;
		}

		private void UpgradeToDataDrivenEnums() {
			#pragma warning disable CS0618 // Type or member is obsolete
			// Only an empty ID or the invalid default is replaced, so an ID that was loaded or set
			// is never overwritten by the enum.
			if (string.IsNullOrEmpty (this.factionID) || this.factionID == FactionEnumeration.INVALID_DEFAULT_ID) {
				this.factionID = this.Faction.ToString ();
			}
			#pragma warning restore CS0618 // Type or member is obsolete

		}
        #region Save/Load
		public override int Size() {
			// The upgrade runs first so the factionID measured here is the same one Save writes.
			UpgradeToDataDrivenEnums ();
			return base.Size() + ZENVORIA.Util.Serialization.StorageSpaceString(this.FirstName) + ZENVORIA.Util.Serialization.StorageSpaceString(this.LastName)
				+ ZENVORIA.Util.Serialization.StorageSpaceString(this.Callsign) + ZENVORIA.Util.Serialization.StorageSpaceString(this.Gender.ToString())
				+ ZENVORIA.Util.Serialization.StorageSpaceString(this.factionID) + ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
        }

        public override bool ShouldSave() {
			return base.ShouldSave();

        }

		public override void Save(SerializationStream stream) {
			UpgradeToDataDrivenEnums ();
            base.Save(stream);
            stream.PutString(this.FirstName);
            stream.PutString(this.LastName);
            stream.PutString(this.Callsign);
            stream.PutString(this.Gender.ToString());
			stream.PutString(this.factionID);
            stream.PutInt(this.Age);
        }

        public override void Load(SerializationStream stream) {
			base.Load(stream);
			this.FirstName = stream.GetString();
            this.LastName = stream.GetString();
            this.Callsign = stream.GetString();
            string genderName = stream.GetString();
            try
            {
                // A gender name that does not parse is ignored, and Gender keeps the value it
                // already had.
                this.Gender = (Gender)System.Enum.Parse(typeof(Gender), genderName);
            }
            catch { }
			this.factionID = stream.GetString();
            this.Age = stream.GetInt();
			// A save that stored an empty or default faction ID gets the name of the legacy enum
			// instead.
			UpgradeToDataDrivenEnums ();
        }

        public override void LoadComplete() {
			base.LoadComplete();
        }
        #endregion
    }
}
