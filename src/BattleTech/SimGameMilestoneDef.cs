/*
 * Holds one sim game milestone (a description whose Id names it, a scope, requirement and result
 * arrays, and repeat and random-invocation settings) and converts it to and from JSON. MakeCopy
 * builds a deep copy by calling Copy on each requirement and each result.
 * GetSetNextMilestoneIdList and HasActionType answer questions by scanning Results and asking each
 * result. For save games the whole definition is written as a single JSON string and read back the
 * same way.
 */
using System.Collections.Generic;

using ZENVORIA.Util;
using BattleTech.Common;
using BattleTech.Serialization;

namespace BattleTech
{    
    public partial class SimGameMilestoneDef : ZENVORIA.Util.IJsonTemplated, ZENVORIA.Util.ISaveable, BattleTech.Common.ICopyable<SimGameMilestoneDef>
    {
        #region Constructors
        /// <summary>
        /// Requirements and Results start as null, so every method that reads them checks for null
        /// first.
        /// </summary>
        public SimGameMilestoneDef()
        {
            this.Description = new BaseDescriptionDef();
            this.Requirements = null;
            this.Results = null;
        }
        #endregion
        
        #region Variables/Properties

        public BaseDescriptionDef Description { get; set; }

        /// <summary>
        /// This is the only property in this class marked for save-game serialization; the rest
        /// travel only inside the JSON text that Save writes.
        /// </summary>
        [SerializableMember( SerializationTarget.SaveGame )]
        public EventScope Scope { get; set; }

        public RequirementDef[] Requirements { get; set; }

        public SimGameEventResult[] Results { get; set; }

        // If repeatable is false it cannot ever be invoked again.
        public bool Repeatable { get; set; }

        // If set to true then it will select a random success/failure option instead of evaluating each individual ResultSets requirements
        public bool UseRandomInvocation { get; set; }

        // If randomized then a random float from 0-1 is chosen, any float lower than this value is a success, all else will be failure.
        public float InvokeChance { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Each requirement and each result is copied through its own Copy, so the copy's array
        /// elements are separate objects; Description and the scalar settings are assigned
        /// directly. A null array in the original becomes an empty array in the copy, so an
        /// original with Results null gives a copy with Results.Length 0. A null argument throws.
        /// </summary>
        public static SimGameMilestoneDef MakeCopy(SimGameMilestoneDef originalMilestoneDef)
        {
            SimGameMilestoneDef copy = new SimGameMilestoneDef();
            copy.Description = originalMilestoneDef.Description;
            copy.Scope = originalMilestoneDef.Scope;
            
            List<RequirementDef> requirementCopies = new List<RequirementDef>();
            if (originalMilestoneDef.Requirements != null)
            {
                foreach (RequirementDef requirement in originalMilestoneDef.Requirements)
                {
                    RequirementDef requirementCopy = requirement.Copy();
                    requirementCopies.Add(requirementCopy);
                }
            }

            copy.Requirements = requirementCopies.ToArray();

            List < SimGameEventResult > resultCopies = new List<SimGameEventResult>();
            if (originalMilestoneDef.Results != null)
            {
                foreach (SimGameEventResult result in originalMilestoneDef.Results)
                {
                    SimGameEventResult resultCopy = result.Copy();
                    resultCopies.Add(resultCopy);
                }
            }

            copy.Results = resultCopies.ToArray();
            copy.Repeatable = originalMilestoneDef.Repeatable;
            copy.UseRandomInvocation = originalMilestoneDef.UseRandomInvocation;
            copy.InvokeChance = originalMilestoneDef.InvokeChance;

            return copy;
        }

        /// <summary>
        /// Implements ICopyable by delegating to MakeCopy.
        /// </summary>
        public SimGameMilestoneDef Copy()
        {
            return SimGameMilestoneDef.MakeCopy(this);
        }

        /// <summary>
        /// Shows the description Id; it throws if Description has been set to null.
        /// </summary>
        public override string ToString()
        {
            return $"{this.Description.Id}";
        }

        /// <summary>
        /// Collects ids from every result whose HasSetNextMilestoneId is true, concatenated in
        /// result order with duplicates kept. It returns an empty list, never null, when Results is
        /// null or no result matches.
        /// </summary>
        public List<string> GetSetNextMilestoneIdList()
        {
            List<string> milestoneSetList = new List<string>();

            // Cycle through results looking for SetNextMilsetoneActions
            if (this.Results != null)
            {
                foreach (SimGameEventResult result in Results)
                {
                    if (result.HasSetNextMilestoneId())
                    {
                        milestoneSetList.AddRange(result.GetSetNextMilestoneIdList());
                    }
                }
            }

            return milestoneSetList;
        }

        // checks if the milestone has results with the appropriate actiontype
        public bool HasActionType(SimGameResultAction.ActionType actionType)
        {
            // Returns true at the first result that has the action type; it returns false when
            // Results is null, empty or has no match.
            if (Results != null)
            {
                foreach (SimGameEventResult result in Results)
                {
                    if (result.HasActionType(actionType))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public int IsMilestoneBranch()
        {
            return 0;
        }
        #endregion

        /// <summary>
        /// Fills this existing instance in place rather than returning a new one.
        /// </summary>
        public void FromJSON( string json )
        {
            JSONSerializationUtility.FromJSON<SimGameMilestoneDef>( this, json );
        }
        
        /// <summary>
        /// Serializes a fresh default instance, so the template shows the constructor defaults: an
        /// empty Description and null Requirements and Results.
        /// </summary>
        public string GenerateJSONTemplate()
        {
            SimGameMilestoneDef milestoneTemplate = new SimGameMilestoneDef();
            
            return milestoneTemplate.ToJSON();
        }

        public string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<SimGameMilestoneDef>( this );
        }

        // Saved as its own JSON text and read back with FromJSON.
        public int Size() { return ZENVORIA.Util.Serialization.StorageSpaceString(ToJSON()); }

        /// <summary>
        /// Every milestone is always written.
        /// </summary>
        public bool ShouldSave() { return true; }

        /// <summary>
        /// Writes the whole definition as one JSON string. Load reads exactly one string back, and
        /// Size measures the same ToJSON text, so all three must stay in step.
        /// </summary>
        public void Save(ZENVORIA.Util.SerializationStream stream) { stream.PutString(ToJSON()); }

        public void Load(ZENVORIA.Util.SerializationStream stream) { FromJSON(stream.GetString()); }

        /// <summary>
        /// Nothing happens after loading; FromJSON inside Load has already filled every property.
        /// </summary>
        public void LoadComplete() { }
    }
}
