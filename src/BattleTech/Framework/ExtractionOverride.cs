/*
 * Points an extraction at an encounter object, either a dropship extraction chunk or an
 * occupy-region objective, and records a name and whether extraction uses a dropship. Copy is
 * virtual and delegates to the protected CopyInto, so a derived type can create its own instance
 * and still fill in these base fields.
 */
using System;
using BattleTech.Designed;

namespace BattleTech.Framework
{
    [Serializable]
    public class ExtractionOverride : BattleTech.Common.ICopyable<ExtractionOverride>
    {
        public string name;

        public EncounterObjectRef extractionGameLogic = new EncounterObjectRef();

        public bool extractViaDropship = false;

        public ExtractionOverride()
        {
        }

        public ExtractionOverride(DropshipExtractionChunkGameLogic dropshipExtractionChunkGameLogic)
        {
            extractionGameLogic = new EncounterObjectRef(dropshipExtractionChunkGameLogic);
        }

        public ExtractionOverride(OccupyRegionObjective occupyRegionGameLogic)
        {
            extractionGameLogic = new EncounterObjectRef(occupyRegionGameLogic);
        }

        /// <summary>
        /// Gets the ExtractionGameLogic->GUID
        /// </summary>
        public string GUID
        {
            get
            {
                // Returns the empty string when no reference is set.
                if (extractionGameLogic == null)
                {
                    return string.Empty;
                }
                else
                {
                    return extractionGameLogic.EncounterObjectGuid;
                }
            }
        }

        public void ExportContractFromEditor()
        {
            // No Export Steps for Extraction Override
        }

        public virtual ExtractionOverride Copy()
        {
            ExtractionOverride copiedData = new ExtractionOverride();
            this.CopyInto(copiedData);
            return copiedData;
        }

        protected void CopyInto(ExtractionOverride copiedInto)
        {
            copiedInto.name = this.name;
            // A new EncounterObjectRef is built from the source, so the copy does not share the
            // reference object with the original.
            copiedInto.extractionGameLogic = new EncounterObjectRef(this.extractionGameLogic);
            copiedInto.extractViaDropship = this.extractViaDropship;
        }
    }
}
