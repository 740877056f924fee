/*
 * Stands for a route point in the level. Size, Save and Load pass straight to the world point base
 * and add no stream data of their own. ShouldSave is always true, so it is always saved. JSON goes
 * through the shared utility typed to this class.
 */
using BattleTech.Serialization;
using ZENVORIA.Util;
using UnityEngine;

namespace BattleTech
{
	[ExecuteInEditMode, SerializableContract("RoutePointGameLogic")]
	public class RoutePointGameLogic : WorldPointGameLogic
	{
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
			return JSONSerializationUtility.ToJSON<RoutePointGameLogic>(this);
		}

		public override void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<RoutePointGameLogic>(this, json);
		}

		public override string GenerateJSONTemplate()
		{
			// The template is the JSON of a fresh default instance, so it shows only default
			// values.
			RoutePointGameLogic o = new RoutePointGameLogic();
			return JSONSerializationUtility.ToJSON<RoutePointGameLogic>(o);
		}

		public static readonly string BasePrefabPath = "Assets/Level Design/Prefabs/Utility/RoutePoint.prefab";

		private RouteGameLogic route;
	}
}
