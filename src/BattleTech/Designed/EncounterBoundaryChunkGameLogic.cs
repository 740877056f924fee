/*
 * Keeps an encounter's playable area as a list of rectangles and answers whether positions lie
 * inside it. A position is in bounds when it clears the fixed map margin and falls in any listed
 * rect; helpers give the distance to a rect and the closest rect. With shrinking bounds on,
 * ContractInitialize sets the safe rect to the union of the boundary rects and draws a first
 * projected rect. At each round end, the safe rect takes the projected one and a new, smaller
 * projected rect is drawn. Actors outside the safe rect are then ejected, and the band between the
 * full bounds and the projected rect is painted as dangerous.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BattleTech.Framework;
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech.Designed
{
    [SerializableContract("EncounterBoundaryChunkGameLogic")]
    public class EncounterBoundaryChunkGameLogic : EncounterChunkGameLogic
    {
        /// <summary>
        /// Filled by RebuildEncounterBoundaryRectList from child rect objects; a position's x and z
        /// are tested against a rect's x and y.
        /// </summary>
        [SerializableMember(SerializationTarget.All), ArraySerializationOptions(ArraySerializationOptions.None)]
        public List<RectHolder> encounterBoundaryRectList = new List<RectHolder>();



        [SerializableMember(SerializationTarget.All)]
        [HideInInspector]
        public bool enableShrinkingEncounterbounds = false;

        [SerializableMember(SerializationTarget.All), HideInInspector]
        public RectHolder safeEncounterBoundaryRect = new RectHolder();

        [SerializableMember(SerializationTarget.All), HideInInspector]
        public RectHolder projectedSafeEncounterBoundaryRect = new RectHolder();

        [SerializableMember(SerializationTarget.All), HideInInspector]
        public float safeEncounterBoundaryWiggle = 50;

        [SerializableMember(SerializationTarget.All)]
        public RectHolder warningEncounterBoundaryRect = new RectHolder();



        public override TaggedObjectType Type
        {
            get
            {
                return base.Type;
            }
        }

        public override void ContractInitialize()
        {
            base.ContractInitialize();

            if (enableShrinkingEncounterbounds)
            {
                // The safe rect is set first because the projected rect is derived from it, and
                // painting then uses the projected rect.
                safeEncounterBoundaryRect.rect = this.GetEncounterBoundaryRectBounds();
                this.ShrinkProjectedSafeEncounterBoundary();
                this.PaintDangerousLocations();
            }
        }

        /// <summary>
        /// Returns the smallest rect enclosing every boundary rect, from the min and max edges
        /// across the list. Example: (0,0,10,10) and (5,-5,20,5) give xMin 0, xMax 25, yMin -5,
        /// yMax 10, so Rect(0,-5,25,15). Index 0 is read before the loop, so the list must hold at
        /// least one rect.
        /// </summary>
        public Rect GetEncounterBoundaryRectBounds()
        {
            Rect tempRect;

            tempRect = encounterBoundaryRectList[0].rect;

            float xMin = tempRect.xMin;
            float xMax = tempRect.xMax;
            float yMin = tempRect.yMin;
            float yMax = tempRect.yMax;

            for (int i = 1; i < encounterBoundaryRectList.Count; i++)
            {
                tempRect = encounterBoundaryRectList[i].rect;
                xMin = Mathf.Min(xMin, tempRect.xMin);
                xMax = Mathf.Max(xMax, tempRect.xMax);
                yMin = Mathf.Min(yMin, tempRect.yMin);
                yMax = Mathf.Max(yMax, tempRect.yMax);
            }
            float width = xMax - xMin;
            float height = yMax - yMin;

            return new Rect(xMin, yMin, width, height);
        }

        public override void AlwaysInit(CombatGameState combat)
        {
            base.AlwaysInit(combat);
            this.messageMemory.TrackMethod(MessageCenterMessageType.OnRoundEnd, this.OnRoundEnd);
        }

        protected override void SubscribeToMessages(bool shouldAdd)
        {
            if (enableShrinkingEncounterbounds)
            {
                this.messageMemory.Subscribe(MessageCenterMessageType.OnRoundEnd, this.OnRoundEnd, shouldAdd);
            }
            
            base.SubscribeToMessages(shouldAdd);
        }

        private void OnRoundEnd(MessageCenterMessage message)
        {
            // Promoting the projected rect first means actors are tested against the area painted
            // last round, and the next projection is drawn from it.
            this.safeEncounterBoundaryRect.rect = this.projectedSafeEncounterBoundaryRect.rect;
            this.ShrinkProjectedSafeEncounterBoundary();

            List<AbstractActor> allAbstractActors = this.Combat.AllActors;

            //eject any actors that are not in the rect
            for (int i = 0; i < allAbstractActors.Count; i++)
            {
                Vector3 currentPosition = allAbstractActors[i].CurrentPosition;
                if (this.IsInSafeBounds(currentPosition)==false)
                {
                    // Every actor outside the safe rect gets one ejection message per round end;
                    // only x and z are checked.
                    EncounterLayerParent.EnqueueLoadAwareMessage(new EjectActorMessage("OUT OF BOUNDS", allAbstractActors[i].GUID, DeathMethod.PilotEjection, true));
                }

            }

            //paint the locations
            this.PaintDangerousLocations();
        }

        /// <summary>
        /// Move the safe bounds in a random way towards the encounter boundary
        /// </summary>
        private void ShrinkProjectedSafeEncounterBoundary()
        {
            // A draw from 0 to twice the wiggle, minus the wiggle, so with the default 50 the
            // shift lies between about -50 and 50.
            float xRandom = this.Combat.NetworkRandom.Float(0, this.safeEncounterBoundaryWiggle * 2) - this.safeEncounterBoundaryWiggle;
            float yRandom = this.Combat.NetworkRandom.Float(0, this.safeEncounterBoundaryWiggle * 2) - this.safeEncounterBoundaryWiggle;
            // Example: safe rect (100,100,400,400), wiggle 50, draws 10 and -20, gives
            // (110,80,350,350). The origin moves by the random shift, so the projected rect can
            // reach past the safe rect's edges.
            this.projectedSafeEncounterBoundaryRect.rect.Set(
                this.safeEncounterBoundaryRect.rect.x + xRandom,
                this.safeEncounterBoundaryRect.rect.y + yRandom,
                this.safeEncounterBoundaryRect.rect.width - this.safeEncounterBoundaryWiggle,
                this.safeEncounterBoundaryRect.rect.height - this.safeEncounterBoundaryWiggle);
        }

        private void PaintDangerousLocations()
        {
            // Needs a MapMetaDataExporter on this object or a parent; the painted band lies
            // between the full boundary union and the projected rect.
            MapMetaDataExporter mapMetaDataExporter = this.GetComponentInParent<MapMetaDataExporter>();
            mapMetaDataExporter.mapMetaData.PaintDangerousLocation(this.GetEncounterBoundaryRectBounds(), this.projectedSafeEncounterBoundaryRect.rect);
        }

        public void RebuildEncounterBoundaryRectList()
        {
            // Replaces the list with a new one, so old rects are dropped. Child objects of other
            // types are skipped, and child order is kept.
            this.encounterBoundaryRectList = new List<RectHolder>();
            foreach (var encounterObjectGameLogic in this.childEncounterObjectGameLogicList)
            {
                EncounterBoundaryRectGameLogic rectGameLogic = encounterObjectGameLogic as EncounterBoundaryRectGameLogic;
                if (rectGameLogic != null)
                {
                    Rect rect = rectGameLogic.GetRect();
                    this.encounterBoundaryRectList.Add(new RectHolder
                    {
                        rect = rect
                    });
                }
            }
        }

        //Used to check if a position is outside the encounterbounds.
        public bool IsInEncounterBounds(Vector3 worldPosition, float additionalBuffer = 0f)
        {   
            // With mapBoundaryWidth w, the shifted x and z must lie strictly between w and 2048 −
            // w; a position exactly on either limit is out.
            float lowerBoundary = SplatMapInfo.mapBoundaryWidth;
            float upperBoundary = 2048 - SplatMapInfo.mapBoundaryWidth;

            // The buffer is doubled and added only to width and height, so each rect grows toward
            // +x and +y while its origin stays put. Example: a buffer of 5 turns (0,0,100,100)
            // into (0,0,110,110).
            float addBuffer = additionalBuffer * 2f;

            //per DockGameLogic because mapmeshes are using some weird 'world position'
            Vector3 fudgedMapPosition = worldPosition + new Vector3(1024f, 0f, 1024f);
            if (fudgedMapPosition.x <= lowerBoundary || fudgedMapPosition.z <= lowerBoundary || fudgedMapPosition.x >= upperBoundary || fudgedMapPosition.z >= upperBoundary)
            {
                return false;
            }

            //if there are no bounding rects, etc, just return true
            if (encounterBoundaryRectList.Count == 0)
            {
                // The map margin was already checked, so with no rects it alone limits the area.
                return true;
            }

            // Rects are tested with the unshifted world position, unlike the margin check above.
            Vector2 pos = new Vector2(worldPosition.x, worldPosition.z);

            for (int i = 0; i < encounterBoundaryRectList.Count; i++)
            {
                Rect boundaryRect = encounterBoundaryRectList[i].rect;
                Rect tempRect = new Rect(boundaryRect.position.x, boundaryRect.position.y, boundaryRect.width + addBuffer, boundaryRect.height + addBuffer);
                // The first containing rect returns true. Unity's Rect.Contains includes the min
                // edges and excludes the max edges.
                if (tempRect.Contains(pos))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the current safe rect counts; the boundary list and the map margin are not checked.
        /// </summary>
        public bool IsInSafeBounds(Vector3 worldPosition)
        {
            Vector2 pos = new Vector2(worldPosition.x, worldPosition.z);
            if (this.safeEncounterBoundaryRect.rect.Contains(pos))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Distance on the x/z plane from a point to the nearest point of a rect. Past a corner it
        /// is Euclidean; past one side it is measured along a single axis; inside or on an edge it
        /// is 0. Example: for rect (0,0,10,10), a point at x 13, z 14 gives 5, and one at x -2, z 5
        /// gives 2.
        /// </summary>
        public static float DistancePointToRect(Vector3 position, Rect rect)
        {
            Vector2 pos = new Vector2(position.x, position.z);

            // Step 1: Determine which side of the rectangle the point is on
            if (pos.x < rect.xMin)
            {
                // To the left
                if (pos.y < rect.yMin)
                {
                    // Bottom-left corner
                    return (pos - new Vector2(rect.xMin, rect.yMin)).magnitude;
                }
                if (pos.y > rect.yMax)
                {
                    // Top-left corner
                    return (pos - new Vector2(rect.xMin, rect.yMax)).magnitude;
                }
                // Directly left
                return rect.xMin - pos.x;
            }
            if (pos.x > rect.xMax)
            {
                // To the right
                if (pos.y < rect.yMin)
                {
                    // Bottom-right corner
                    return (pos - new Vector2(rect.xMax, rect.yMin)).magnitude;
                }
                if (pos.y > rect.yMax)
                {
                    // Top-right corner
                    return (pos - new Vector2(rect.xMax, rect.yMax)).magnitude;
                }
                // Directly right
                return pos.x - rect.xMax;
            }
            if (pos.y < rect.yMin)
            {
                // Directly below
                return rect.yMin - pos.y;
            }
            if (pos.y > rect.yMax)
            {
                // Directly above
                return pos.y - rect.yMax;
            }
            // Inside
            return 0.0f;
        }

        public Rect? GetClosestBoundaryRect(Vector3 worldPosition) {
            // If given an empty list, return null
            if (encounterBoundaryRectList.Count == 0) {
                return null;
            }

            // Find the min distance value and the index of the closest region
            float closestDist = float.MaxValue;
            int closestIndex = 0;
            for (int i = 0; i < encounterBoundaryRectList.Count; i++) {
                float dist = EncounterBoundaryChunkGameLogic.DistancePointToRect(worldPosition, encounterBoundaryRectList[i].rect);
                // Strict less-than keeps the earliest rect on ties, so a point inside several
                // rects gets the first of them, since each scores 0.
                if (dist < closestDist) {
                    closestDist = dist;
                    closestIndex = i;
                }
            }

            return encounterBoundaryRectList[closestIndex].rect;
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> encounterObjectValidationEntryList = base.Validate(encounterObjectDict);

            // Only a warning; no validation entry is added, so an empty list does not fail
            // validation.
            if (this.encounterBoundaryRectList.Count == 0)
            {
                LogWarning("No encounter boundary rects were found. There won't be any boundaries for the encounter except the map boundaries.");
            }

            return encounterObjectValidationEntryList;
        }

        public override int Size()
        {
            return base.Size();
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(SerializationStream stream)
        {
            base.Save(stream);
        }

        public override void Load(SerializationStream stream)
        {
            base.Load(stream);
        }

        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON<EncounterBoundaryChunkGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON<EncounterBoundaryChunkGameLogic>(this, json);
        }

        /// <summary>
        /// Serializes a freshly constructed instance, so the field initializers above become the
        /// template defaults.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return JSONSerializationUtility.ToJSON<EncounterBoundaryChunkGameLogic>(new EncounterBoundaryChunkGameLogic());
        }
    }
}
