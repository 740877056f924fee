namespace BattleTech
{
    using System.Collections.Generic;
    using BattleTech.Framework;
    using BattleTech.Serialization;
    using ZENVORIA.Util;
    using UnityEngine;

    /// <summary>
    /// Sets the route to follow to the unit.
    /// </summary>
    [SerializableContract("SetPatrolRouteAIOrder")]
    public class SetPatrolRouteAIOrder : AIOrder
    {
        /// <summary>
        /// Gets the order type.
        /// </summary>
        /// <value>The order type.</value>
        public override OrderTypeEnum OrderType
        {
            get
            {
                return OrderTypeEnum.SetPatrolRoute;
            }
        }

        /// <summary>
        /// Route to follow guid.
        /// </summary>
        public string routeToFollowGuid
        {
            get
            {
                return routeToFollow.EncounterObjectGuid;
            }
        }

        /// <summary>
        /// True: sprint while following route. False: use normal movement.
        /// </summary>
        [Tooltip("True: sprint while following route. False: use normal movement.")]
        [SerializableMember(SerializationTarget.All)]
        public bool shouldSprint;

        /// <summary>
        /// True: when starting route, move to nearest point (Not Yet Implemented). False: when starting route, move to first point.
        /// </summary>
        [Tooltip("True: when starting route, move to nearest point (Not Yet Implemented). False: when starting route, move to first point.")]
        [SerializableMember(SerializationTarget.All)]
        public bool startAtClosestPoint;

        /// <summary>
        /// Route to follow.
        /// </summary>
        [Tooltip("Route to follow.")]
        [SerializableMember(SerializationTarget.All)]
        public RouteRef routeToFollow = new RouteRef();

        /// <summary>
        /// True: follow route forward. False: follow route backward.
        /// </summary>
        [Tooltip("True: follow route forward. False: follow route backward.")]
        [SerializableMember(SerializationTarget.All)]
        public bool forward = true;

        /// <summary>
        /// Validate the specified encounterObjectDict and containingObject.
        /// </summary>
        /// <param name="encounterObjectDict">Encounter object dict.</param>
        /// <param name="containingObject">Containing object.</param>
        public override List<EncounterObjectValidationEntry> Validate(Dictionary<string, EncounterObjectGameLogic> encounterObjectDict, EncounterObjectGameLogic containingObject)
        {
            List<EncounterObjectValidationEntry> results = base.Validate(encounterObjectDict, containingObject);

            // Route errors are reported under the containing object's display name and this field
            // path.
            results.AddRange(this.routeToFollow.Validate(encounterObjectDict, containingObject, containingObject.DisplayName, "SetPatrolRouteAIOrder.RouteToFollow"));

            return results;
        }

        /// <summary>
        /// Size this instance.
        /// </summary>
        /// <returns></returns>
        public override int Size()
        {
            // Must equal the bytes written by Save: the route plus three bools. Adding or removing
            // a saved field means changing Size, Save and Load together.
            return base.Size()
                + routeToFollow.Size()
                + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL
                + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL
                + ZENVORIA.Util.Serialization.STORAGE_SPACE_BOOL;
        }

        /// <summary>
        /// Save the specified stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public override void Save(SerializationStream stream)
        {
            // The stream order is route, forward, shouldSprint, startAtClosestPoint. This is not
            // the declaration order, and Load must read in exactly this order.
            base.Save(stream);
            this.routeToFollow.Save(stream);
            stream.PutBool(forward);
            stream.PutBool(shouldSprint);
            stream.PutBool(startAtClosestPoint);
        }

        /// <summary>
        /// Load the specified stream.
        /// </summary>
        /// <param name="stream">Stream.</param>
        public override void Load(SerializationStream stream)
        {
            // Mirrors Save. Reading the bools in any other order would silently swap the flags.
            base.Load(stream);
            routeToFollow.Load(stream);
            this.forward = stream.GetBool();
            this.shouldSprint = stream.GetBool();
            this.startAtClosestPoint = stream.GetBool();
        }

        /// <summary>
        /// Converts to json.
        /// </summary>
        /// <returns></returns>
        public override string ToJSON()
        {
            return JSONSerializationUtility.ToJSON(this);
        }

        /// <summary>
        /// Raises the from json event.
        /// </summary>
        /// <param name="json">Json.</param>
        public override void FromJSON(string json)
        {
            JSONSerializationUtility.FromJSON(this, json);
        }

        /// <summary>
        /// Generates the JSO n_ template.
        /// </summary>
        /// <returns></returns>
        public override string GenerateJSONTemplate()
        {
            // Built as a fresh ScriptableObject, so the template shows the defaults: forward true,
            // both other flags false and an empty route reference.
            SetPatrolRouteAIOrder dummy = UnityEngine.ScriptableObject.CreateInstance<SetPatrolRouteAIOrder>();
            return JSONSerializationUtility.ToJSON(dummy);
        }

        public override void ReattachReferences(Dictionary<string, EncounterObjectGameLogic> encounterObjectDictionary)
        {
            base.ReattachReferences(encounterObjectDictionary);
            // The route is rebound after the base order's references, using the same dictionary.
            this.routeToFollow.ReattachReference(encounterObjectDictionary);
        }
    }
}
