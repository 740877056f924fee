/*
 * Holds a route whose points are this object's direct children. Dictionary building, item
 * registration, validation and binary saving each run on the base class first and then on every
 * point in child order. The point list is never stored; it is read from the hierarchy, so Load can
 * only refresh points that already exist as children and never creates them. Size, Save and Load
 * must stay in step: transit type, then point count, then each point's own data in child order.
 */
using System.Collections.Generic;
using BattleTech.Serialization;
using UnityEngine;

namespace BattleTech
{
    [ExecuteInEditMode]
    [SerializableContract("RouteGameLogic")]
    public class RouteGameLogic : EncounterObjectGameLogic
    {
        [SerializableMember(SerializationTarget.All)]
        public RouteTransitType routeTransitType;

        /// <summary>
        /// Not marked for serialization. Validate reports an error unless this is Complete.
        /// </summary>
        public RouteEditorMode routeEditorMode;

        [SerializableMember(SerializationTarget.All)]
        [ArraySerializationOptions(ArraySerializationOptions.DoNotInstantiate | ArraySerializationOptions.MatchElements)]
        public RoutePointGameLogic[] routePointList
        {
            get { return GetDirectChildArray<RoutePointGameLogic>(this, false); }
        }

        public override TaggedObjectType Type
        {
            get { return TaggedObjectType.Route; }
        }

        /// <summary>
        /// Each point adds its own entries to the same dictionary after the route has added itself.
        /// </summary>
        public override void BuildEncounterObjectDictionary(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.BuildEncounterObjectDictionary(encounterObjectDictionary);

            for (int i = 0; i < routePointList.Length; ++i)
            {
                routePointList[i].BuildEncounterObjectDictionary(encounterObjectDictionary);
            }
        }

        public override void BuildItemRegistry(CombatGameState combat)
        {
            base.BuildItemRegistry(combat);

            for (int i = 0; i < routePointList.Length; ++i)
            {
                routePointList[i].BuildItemRegistry(combat);
            }
        }

        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict)
        {
            List<EncounterObjectValidationEntry> encounterObjectValidationEntries = base.Validate(encounterObjectDict);

            // A route needs at least a start and an end. For example, a route with one point that
            // is not in Complete mode gets two route entries here, plus whatever that point
            // reports.
            if (routePointList.Length < 2)
            {
                EncounterObjectValidationEntry encounterObjectValidationEntry = new EncounterObjectValidationEntry();
                encounterObjectValidationEntry.encounterObject = this;
                encounterObjectValidationEntry.validationError = string.Format("Route [{0}] needs at least 2 route points to define a valid route.", name);
                encounterObjectValidationEntries.Add(encounterObjectValidationEntry);
            }

            if (routeEditorMode != RouteEditorMode.Complete)
            {
                EncounterObjectValidationEntry encounterObjectValidationEntry = new EncounterObjectValidationEntry();
                encounterObjectValidationEntry.encounterObject = this;
                encounterObjectValidationEntry.validationError = string.Format("TELL JORDAN ABOUT THIS ONE! Route [{0}] routeEditorMode must be set to Complete. You can't be in the process of drawing a route.", name);
                encounterObjectValidationEntries.Add(encounterObjectValidationEntry);
            }

            // Point errors are appended after the route's own entries.
            for (int i = 0; i < routePointList.Length; ++i)
            {
                encounterObjectValidationEntries.AddRange(routePointList[i].Validate(encounterObjectDict));
            }

            return encounterObjectValidationEntries;
        }

        /// <summary>
        /// Must equal the bytes Save writes: the base size, the enum, one int for the point count,
        /// then each point's Size.
        /// </summary>
        public override int Size()
        {
            int size = base.Size();
            size += ZENVORIA.Util.Serialization.StorageSpaceEnum<RouteTransitType>(routeTransitType);
            size += ZENVORIA.Util.Serialization.STORAGE_SPACE_INT;
            RoutePointGameLogic[] array = routePointList;
            for (int i = 0; i < array.Length; i++)
            {
                size += array[i].Size();
            }
            return size;
        }

        public override bool ShouldSave()
        {
            return true;
        }

        public override void Save(ZENVORIA.Util.SerializationStream stream)
        {
            base.Save(stream);
            stream.PutEnum<RouteTransitType>(routeTransitType);
            RoutePointGameLogic[] array = routePointList;
            stream.PutInt(array.Length);
            for (int i = 0; i < array.Length; i++)
            {
                array[i].Save(stream);
            }
        }

        /// <summary>
        /// The count read from the stream drives the loop. Each entry loads into the existing child
        /// at the same index, so the hierarchy must already hold the saved points in the same
        /// order.
        /// </summary>
        public override void Load(ZENVORIA.Util.SerializationStream stream)
        {
            base.Load(stream);
            routeTransitType = stream.GetEnum<RouteTransitType>();
            int @int = stream.GetInt();
            RoutePointGameLogic[] array = routePointList;
            for (int i = 0; i < @int; i++)
            {
                array[i].Load(stream);
            }
        }

        public override string ToJSON()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<RouteGameLogic>(this);
        }

        public override void FromJSON(string json)
        {
            ZENVORIA.Util.JSONSerializationUtility.FromJSON<RouteGameLogic>(this, json);
        }

        /// <summary>
        /// The template is the JSON of a freshly constructed route with default field values.
        /// </summary>
        public override string GenerateJSONTemplate()
        {
            return ZENVORIA.Util.JSONSerializationUtility.ToJSON<RouteGameLogic>(new RouteGameLogic());
        }

        public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/Route.prefab";

        /// <summary>
        /// Shared, writable offset of two units straight up, that is (0, 2, 0).
        /// </summary>
        public static Vector3 verticalOffset = Vector3.up * 2f;
    }
}
