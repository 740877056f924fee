/*
 * Drives a Mech from a scene object for testing. Start creates the Mech with this component's
 * tags, and each Update checks the cell under the transform for region entry. Setting killMech or
 * endPhase sends one destroyed or phase-end message, because each flag clears itself when handled.
 */
using System.Collections.Generic;
using ZENVORIA.Collections;
using ZENVORIA.Logging;
using UnityEngine;

namespace BattleTech
{
    public class TestMechScript : MonoBehaviour
    {
        [System.NonSerialized]
        [fastJSON.JsonIgnore]
        private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");

        public BattleTech.Mech mech;
        public EncounterLayerParent encounterLayerParent;
        public EncounterLayerData encounterLayerData;
        public TagSet tagSet;
        public static int escortMechs = 0;
        public bool killMech;
        public bool endPhase;

        /// <summary>
        /// Start must run before Update, which relies on encounterLayerParent and mech.
        /// GetComponentInParent also searches this object itself.
        /// </summary>
        private void Start()
        {
            encounterLayerParent = GetComponentInParent<EncounterLayerParent>();
            mech = new BattleTech.Mech();
            mech.EncounterTags.AddRange(tagSet);
        }

        private void OnRegionEntered(MessageCenterMessage message)
        {
            RegionEntered regionEntered = message as RegionEntered;
            logger.Log(string.Format("Region entered: {0}", regionEntered.RegionGuid));
        }

        private void OnRegionExited(MessageCenterMessage message)
        {
            RegionExited regionExited = message as RegionExited;
            logger.Log(string.Format("Region exited: {0}", regionExited.RegionGuid));
        }

        private void Update()
        {
            // Fetched every frame, so a change of selected layer takes effect at once. Only the
            // single cell at the object's position is checked.
            encounterLayerData = encounterLayerParent.GetSelectedEncounterLayerData();
            List<MapEncounterLayerDataCell> enteredCells = new List<MapEncounterLayerDataCell>();
            enteredCells.Add(encounterLayerData.GetCellAt(this.transform.position));
            mech.CheckEnteredCellsForRegions(enteredCells);

            // The flag is cleared before acting so the message goes out once. The game object is
            // then destroyed, which ends these updates.
            if (killMech)
            {
                killMech = false;
                BattleTech.EncounterLayerParent.EnqueueLoadAwareMessage(new ActorDestroyedMessage("0", mech.GUID));
                Object.Destroy(gameObject);
            }
            // Also one-shot: the flag is cleared, then a single phase-end message is queued with
            // zero values and an empty string.
            if (endPhase)
            {
                endPhase = false;
                EncounterLayerParent.EnqueueLoadAwareMessage(new PhaseEndCompleteMessage(0, 0, string.Empty));
            }
        }
    }
}
