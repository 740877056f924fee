/*
 * Registers each bank's payloads in one static id map shared by every instance, so lookups see
 * only banks whose Start has already run.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Necro.FX {
	public class GlobalFXBank : MonoBehaviour {
		private static Dictionary<string, FXPayload> globalMap = new Dictionary<string, FXPayload>();

		public List<FXPayload> payloadFX = new List<FXPayload>(); // Allows unpacking into a map at run-time.

		// Can't declare constructors in initialized scripts...
		private void Start() {
			foreach (var payload in this.payloadFX) {
				if (payload == null)
					continue;
				
				FXPayload activePayload;
				// An existing id is replaced only by a payload with strictly higher priority;
				// equal or lower priority is ignored.
				if (globalMap.TryGetValue(payload.id, out activePayload)) {
					if (payload.priority > activePayload.priority) {
						UnityEngine.Debug.LogWarning("Redefining global FXBank (\"" + payload.id + "\") with higher priority payload from: " + this.name, this);
						globalMap[payload.id] = payload;
					}
				}
				else {
					globalMap[payload.id] = payload;
				}
			}
		}

		private void OnDestroy() {
			foreach (var payload in this.payloadFX) {
				if (payload == null)
					continue;
				
				FXPayload activePayload;
				if (globalMap.TryGetValue(payload.id, out activePayload)) {
					// Only entries that still point at this bank's own payload are removed, so an
					// entry that a higher-priority bank replaced stays registered.
					if (activePayload == payload) {
						globalMap.Remove(payload.id);
					}
				}
			}
		}

		public static FXPayload GetPayloadForId(string id) {
			FXPayload result = null;
			if (globalMap.TryGetValue(id, out result)) {
				return result;
			}

			return null;
		}
	}
}
