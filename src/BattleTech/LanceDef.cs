/*
 * Describes a lance: a description, a difficulty number, lance tags and an array of unit slots,
 * each naming a unit and pilot by id or by included and excluded tag sets. Copy and the copy
 * constructor build new description and tag set objects, while RenameLance and RefreshLanceCost
 * rebuild the description with one or two fields changed. The nested Unit type copies itself field
 * by field, and its EnsureTagSets replaces null tag sets. Serialization to and from JSON goes
 * straight through JSONSerializationUtility.
 */
using System.Collections.Generic;
using BattleTech.Data;
using BattleTech.Common;
using ZENVORIA.Collections;
using ZENVORIA.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using static Utilities;

namespace BattleTech
{
    public class LanceDef : IJsonTemplated, ICopyable<LanceDef>
    {
        public DescriptionDef Description { get; private set; }

        public int Difficulty { get; private set; }

        public TagSet LanceTags { get; private set; }

        public Unit[] LanceUnits { get; private set; }

        /// <summary>
        /// The description and tag set are kept by reference, while the units are passed through
        /// CopyUtils.CopyArray instead of storing the caller's array.
        /// </summary>
        public LanceDef(DescriptionDef description, int difficulty, TagSet lanceTags, Unit[] lanceUnits)
        {
            this.Description = description;
            this.Difficulty = difficulty;
            this.LanceTags = lanceTags;
            this.LanceUnits = CopyUtils.CopyArray<Unit>(lanceUnits);
        }

        /// <summary>
        /// Fills every member with a non-null empty value, which Copy relies on when it calls
        /// AddRange on LanceTags.
        /// </summary>
        public LanceDef()
        {
            Description = new DescriptionDef();
            Difficulty = 0;
            LanceTags = new TagSet();
            LanceUnits = new Unit[0];
        }

        /// <summary>
        /// Changes both Id and Name and keeps every other description field.
        /// </summary>
        public void RenameLance(string newName, string newID)
        {
            this.Description = new DescriptionDef(newID,
                                                   newName,
                                                   this.Description.Details,
                                                   this.Description.Icon,
                                                   this.Description.Cost,
                                                   this.Description.Rarity,
                                                   this.Description.Purchasable,
                                                   this.Description.Manufacturer,
                                                   this.Description.Model,
                                                   this.Description.UIName);
        }

        /// <summary>
        /// Only the Cost changes; the Id, Name and other fields are carried over.
        /// </summary>
        public void RefreshLanceCost(int newCost)
        {
            Description = new DescriptionDef(Description.Id,
                                                   Description.Name,
                                                   Description.Details,
                                                   Description.Icon,
                                                   newCost,
                                                   Description.Rarity,
                                                   Description.Purchasable,
                                                   Description.Manufacturer,
                                                   Description.Model,
                                                   Description.UIName);
        }

        /// <summary>
        /// Stores the given array itself, so later changes the caller makes to that array show up
        /// in this lance.
        /// </summary>
        public void ReplaceUnits(Unit[] newLanceUnits)
        {
            this.LanceUnits = newLanceUnits;
        }

        /// <summary>
        /// Builds new DescriptionDef and TagSet objects from the source, so changing this lance's
        /// description or tags does not replace the source's.
        /// </summary>
        public LanceDef(LanceDef def) 
        {
            Description = new DescriptionDef(def.Description);
            Difficulty = def.Difficulty;
            LanceTags = new TagSet(def.LanceTags);
            LanceUnits = CopyUtils.CopyArray<Unit>(def.LanceUnits);
        }


        /// <summary>
        /// Same result as the copy constructor, but the tags are added into the empty TagSet
        /// created by the parameterless constructor.
        /// </summary>
        public LanceDef Copy()
        {
            LanceDef lanceDef = new LanceDef();
            lanceDef.Description = new DescriptionDef(this.Description);
            lanceDef.Difficulty = this.Difficulty;

            lanceDef.LanceTags.AddRange(this.LanceTags);
            lanceDef.LanceUnits = CopyUtils.CopyArray<Unit>(this.LanceUnits);
            return lanceDef;
        }

        /// <summary>
        /// One slot in a lance. Each of the four tag sets starts non-null from its field
        /// initializer.
        /// </summary>
        public class Unit : ICopyable<Unit>
        {
            public UnitType unitType;

            public string unitId;

            public string unitSimGameID;

            public string pilotId;

            public string pilotSimGameID;

            public bool dynamicDifficulty = false;

            public TagSet unitTagSet = new TagSet(BattletechConstants.UnitTags);

            public TagSet excludedUnitTagSet = new TagSet(BattletechConstants.UnitTags);

            public TagSet pilotTagSet = new TagSet(BattletechConstants.PilotTags);

            public TagSet excludedPilotTagSet = new TagSet(BattletechConstants.PilotTags);

            public bool locked = false;

            /// <summary>
            /// Copies the scalar fields and gives the copy its own TagSet instances built from this
            /// unit's sets, so tag edits on one unit do not replace the other's sets.
            /// </summary>
            public Unit Copy()
            {
                Unit unit = new Unit();
                unit.unitType = this.unitType;
                unit.unitId = this.unitId;
                unit.unitSimGameID = this.unitSimGameID;
                unit.pilotId = this.pilotId;
                unit.pilotSimGameID = this.pilotSimGameID;
                unit.dynamicDifficulty = this.dynamicDifficulty;

                unit.unitTagSet = new TagSet(this.unitTagSet);
                unit.excludedUnitTagSet = new TagSet(this.excludedUnitTagSet);
                unit.pilotTagSet = new TagSet(this.pilotTagSet);
                unit.excludedPilotTagSet = new TagSet(this.excludedPilotTagSet);
                unit.locked = this.locked;
                return unit;
            }

            /// <summary>
            /// Recreates only the tag sets that are null, using the same constructor arguments as
            /// the field initializers, and leaves existing sets untouched.
            /// </summary>
            internal void EnsureTagSets()
            {
                if (unitTagSet == null)
                {
                    unitTagSet = new TagSet(BattletechConstants.UnitTags);
                }
                if (excludedUnitTagSet == null)
                {
                    excludedUnitTagSet = new TagSet(BattletechConstants.UnitTags);
                }
                if (pilotTagSet == null)
                {
                    pilotTagSet = new TagSet(BattletechConstants.PilotTags);
                }
                if (excludedPilotTagSet == null)
                {
                    excludedPilotTagSet = new TagSet(BattletechConstants.PilotTags);
                }
            }
        }

        #region IJsonIO
        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<LanceDef>(this);
        }

        public void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<LanceDef>(this, json);
        }

        public string GenerateJSONTemplate()
        {
            LanceDef def = new LanceDef();
            return JSONSerializationUtility.ToJSON<LanceDef>(def);
        }
        #endregion
    }
}
