/*
 * Looks up visual-effect payloads by id and either spawns their FXGroup or returns it. A lookup
 * starts from the global payload registered in GlobalFXBank, and FXBank components on the object
 * or its children can override it with a higher priority. The banks are gathered into a pooled
 * list that is released before returning. The static Params struct carries radius and duration to
 * whatever runs during a spawn; the overloads that take these values set them before spawning and
 * reset them to zero afterwards.
 */
using System;
using System.Collections.Generic;

using ZENVORIA.Logging;
using ZENVORIA.Pooling;
using ZENVORIA.Util;

using UnityEngine;

namespace Necro.FX {
	public class FXBank : MonoBehaviour {

		public List<FXPayload> payloadFX = new List<FXPayload>(); // Allows unpacking into a map at run-time.

		/// <summary>
		/// Linear search of this bank's own list; the first payload with the id wins, and null is
		/// returned if none has it.
		/// </summary>
		public FXPayload GetPayload(string id) {
			for (int i = 0; i < payloadFX.Count; ++i) {
				FXPayload payload = payloadFX[i];
				if (payload.id == id) {
					return payload;
				}
			}

			return null;
		}
		
		/// <summary>
		/// Shared static state, not per bank, which is meaningful only during a TriggerInChildren
		/// call that sets it; target is never set or cleared here.
		/// </summary>
		public static FXBank.FXParams Params;
		public struct FXParams {
			public GameObject target;
			public float radius;
			public float duration;
		}
		
		public static FXGroup TriggerInChildren(GameObject obj, string bankId) {
			var fxBanks = NvListPool<FXBank>.Claim(20);
			obj.GetComponentsInChildren<FXBank>(fxBanks);

			FXPayload payload = GlobalFXBank.GetPayloadForId(bankId);
			
			FXBank payloadBank = null;
			
			// A child payload replaces the current one only with strictly higher priority, so ties
			// keep the earlier one. Example: a global payload with priority 1, bank A with
			// priority 1 and bank B with priority 2 gives B. Without a global payload, the first
			// bank that has the id is taken, and later banks still compete on priority.
			for (int i = 0; i < fxBanks.Count; ++i) {
				FXPayload payloadItem = fxBanks[i].GetPayload(bankId);
				if (payloadItem == null) {
					continue;
				}
				
				if (payload != null) {
					if (payloadItem.priority > payload.priority) {
						payload = payloadItem;
						payloadBank = fxBanks[i];
					}
				}
				else {
					// Global fallback
					payload = payloadItem;
					payloadBank = fxBanks[i];
				}
			}
			
			FXGroup instance = null;
			if (payload != null) {
				if (payload.group == null) {
					if (payloadBank == null) {
						logger.LogError("FXPayload group is null with id " + payload.id + " in global bank");
					}
					else {
						logger.LogError("FXPayload group is null with id " + payload.id + " in bank " + payloadBank.name, payloadBank);
					}
				}
				else {
					// The group goes under the owning bank's parent only when the payload asks for
					// it and that parent exists; a global payload has no bank, so it always goes
					// under obj.
					Transform parent = payloadBank == null ? null : payloadBank.transform.parent;
					if (!payload.instantiateOnBanksParent || parent == null) {
						parent = obj.transform;
					}
					
					if (logger.IsDebugEnabled) {
						logger.LogDebug("Triggering FXBank[\"" + bankId + "\"] on \"" + parent.name + "\" (radius = " + Params.radius + ", duration = " + Params.duration + ", target = \"" + Params.target + "\")", obj);
					}
					
					instance = ZENVORIA.Pooling.PoolManagerExtensions.Spawn<FXGroup>(payload.group, parent, Vector3.zero, Quaternion.identity);
				}
			}
				
			NvListPool<FXBank>.Release(fxBanks);
			return instance;
		}
		
		public static FXGroup TriggerInChildren(GameObject obj, string bankId, float radius, float duration) {
			Params.radius = radius;
			Params.duration = duration;
			
			FXGroup instance = TriggerInChildren(obj, bankId);
			
			Params.radius = 0.0f;
			Params.duration = 0.0f;
			
			return instance;
		}
		
		/// <summary>
		/// Uses the same selection as TriggerInChildren, but returns the prefab group itself
		/// without spawning it and ignores Params.
		/// </summary>
		public static FXGroup PeekInChildren(GameObject obj, string bankId) {
			var fxBanks = NvListPool<FXBank>.Claim(20);
			obj.GetComponentsInChildren<FXBank>(fxBanks);
			
			FXPayload payload = GlobalFXBank.GetPayloadForId(bankId);
			
			FXBank payloadBank = null;
			
			for (int i = 0; i < fxBanks.Count; ++i) {
				FXPayload payloadItem = fxBanks[i].GetPayload(bankId);
				if (payloadItem == null) {
					continue;
				}
				
				if (payload != null) {
					if (payloadItem.priority > payload.priority) {
						payload = payloadItem;
						payloadBank = fxBanks[i];
					}
				}
				else {
					// Global fallback
					payload = payloadItem;
					payloadBank = fxBanks[i];
				}
			}
			
			FXGroup instance = null;
			if (payload != null) {
				if (payload.group == null) {
					if (payloadBank == null) {
						logger.LogError("FXPayload group is null with id " + payload.id + " in global bank");
					}
					else {
						logger.LogError("FXPayload group is null with id " + payload.id + " in bank " + payloadBank.name, payloadBank);
					}
				}
				else {
					instance = payload.group;
				}
			}
				
			NvListPool<FXBank>.Release(fxBanks);
			return instance;
		}

		// This sets the radius and duration on FXGroup payloads
		public static List<FXGroup> TriggerInChildren(GameObject obj, string[] bankIds, float radius, float duration) {
			// Params are set once for the whole batch; ids whose lookup yields no group are
			// skipped, so the result can be shorter than bankIds while keeping their order.
			if (bankIds == null)
				throw new System.ArgumentNullException("bankIds");
			
			Params.radius = radius;
			Params.duration = duration;
			
			int idsCount = bankIds.Length;
			var groups = new List<FXGroup>();
			FXGroup group = null;
			
			for (int i = 0; i < idsCount; i++)
			{
				group = FXBank.TriggerInChildren(obj, bankIds[i]);
				if (group != null)
				{
					groups.Add(group);
				}
			}
			
			Params.radius = 0.0f;
			Params.duration = 0.0f;

			return groups;
		}

		public static List<FXGroup> PeekInChildren(GameObject obj, string[] bankIds) {
			if (bankIds == null)
				throw new System.ArgumentNullException("bankIds");

			int idsCount = bankIds.Length;
			var groups = new List<FXGroup>();
			FXGroup group = null;

			for (int i = 0; i < idsCount; i++)
			{
				group = FXBank.PeekInChildren(obj, bankIds[i]);
				if (group != null)
				{
					groups.Add(group);
				}
			}

			return groups;
		}

		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("FX.FXBank", LogLevel.Log);
	}
}
