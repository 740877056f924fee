/*
 * Plays a set of IFX effects and nested child groups as one timed unit that is recycled through a
 * pool. When spawned from the pool, it links its children to itself, resets leftover state,
 * initializes each effect and may start playing. Play runs a coroutine that moves through Delay,
 * Duration and Expire, starting the effects after startDelay and stopping them after duration.
 * Stop and StopImmediate end it early and pass on to child groups, and with autoDespawn the object
 * goes back to the pool.
 */
using System.Collections;

using ZENVORIA.Logging;
using ZENVORIA.Pooling;
using ZENVORIA.Util;

using UnityEngine;

namespace Necro.FX {
	public class FXGroup : MonoBehaviour {
		public bool playOnSpawn = true;
		public IFX[] fxList;
		public FXGroup[] groupChildren;

		public bool bindToActor;

		/// <summary>
		/// A negative duration leaves the effects playing until Stop is called; zero stops them
		/// right after they start.
		/// </summary>
		public float duration = 1.0f;
		public bool playOnStart;
		public float startDelay;
		/// <summary>
		/// Seconds between stopping the effects and the despawn.
		/// </summary>
		public float expireDelay = 1.0f;

		public bool autoDespawn = true;

		[HideInInspector]
		public FXGroup parentGroup;
		
		/// <summary>
		/// Follows parentGroup links upward and returns the topmost group, or this group when it
		/// has no parent; the links are set in OnObjectPoolSpawn.
		/// </summary>
		public FXGroup rootGroup {
			get {
				FXGroup parent = this;
				while (parent != null) {
					if (parent.parentGroup == null) {
						break;
					}

					parent = parent.parentGroup;
				}

				return parent;
			}
		}

		public enum FXState {
			None,
			Delay,
			Duration,
			Expire
		}

		private FXState state = FXState.None;
		private IEnumerator advanceRoutine;


		public bool IsPlaying {
			get {
				return this.state != FXState.None;
			}
		}
		
		private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("FX.FXGroup");

		private void Awake() {
			
		}

		/// <summary>
		/// A pooled object may still carry state and a running coroutine from its previous use, so
		/// both are cleared before the effects are initialized again.
		/// </summary>
		public void OnObjectPoolSpawn(GameObject go) {
			// Going to trust that Awake was called.
			if (this.groupChildren != null) {
				for (int i = 0; i < this.groupChildren.Length; ++i) {
					if (this.groupChildren[i] == null) {
						logger.LogError("GroupChildren[" + i + "] is null");
					}
					else {
						this.groupChildren[i].parentGroup = this;
					}
				}
			}

			this.state = FXState.None;
			if (this.advanceRoutine != null) {
				this.StopCoroutine(this.advanceRoutine);
				this.advanceRoutine = null;
			}

			if (this.fxList != null) {
				for (int i = 0; i < this.fxList.Length; ++i) {
					IFX fx = this.fxList[i];
					if (fx != null) {
						fx.Initialize(go, this.playOnSpawn);
					}
				}
			}

			// This might be dangerous to do from regular Spawn,
			// since that is invoked during gamelogic grid sim
			// while Play also affects sound
			if (this.playOnSpawn) {
				this.Play(true);
			}
		}

		public void OnObjectPoolDespawn() {
			
		}

		private void Start() {
			
			
			// For debugging only.
			if (this.playOnStart) {
				if (this.fxList != null) {
					for (int i = 0; i < this.fxList.Length; ++i) {
						IFX fx = this.fxList[i];
						if (fx != null) {
							fx.Initialize(this.gameObject, this.playOnStart);
						}
					}
				}

				this.Play(true);
			}
		}

		private void Despawn() {
			PoolManager.Despawn(this.gameObject);
		}

		/// <summary>
		/// Example: with startDelay 0.5 and duration 2, the effects start 0.5 s after Play and Stop
		/// is called 2 s later; with a negative duration the routine ends here and leaves the state
		/// at Duration.
		/// </summary>
		private IEnumerator AdvanceStatesRoutine() {
			this.state = FXState.Delay;
			if (this.startDelay > 0.0f) {
				yield return new WaitForSeconds(this.startDelay);
			}

			this.DoPlay();
			this.state = FXState.Duration;
			if (this.duration < 0.0f) {
				yield break;
			}

			if (this.duration > 0.0f) {
				logger.LogDebug("FX is playing for " + this.duration + " seconds: " + this.name, this);
				yield return new WaitForSeconds(this.duration);
			}

			this.Stop();
			this.state = FXState.Expire;
			if (this.expireDelay > 0.0f) {
				yield return new WaitForSeconds(this.expireDelay);
			}

			this.state = FXState.None;
			if (this.autoDespawn) {
				this.Despawn();
			}
		}

		public void Play(bool fromSpawn = false) {
			// Playing restarts only from None or Expire; a call during Delay or Duration is
			// ignored.
			if (this.state != FXState.None && this.state != FXState.Expire) {
				return; // Already running.
			}
			
			// Coroutines cannot run on an inactive object, so nothing starts in that case.
			if (!this.gameObject.activeInHierarchy)
				return;
			
			this.advanceRoutine = this.AdvanceStatesRoutine();
			this.StartCoroutine(this.advanceRoutine);
			// With fromSpawn set, child groups are not played from here.
			if (!fromSpawn) {
				// We've already done this in Initialize, if us spawning from OnObjectPoolSpawn.
				if (this.groupChildren != null) {
					for (int i = 0; i < this.groupChildren.Length; ++i) {
						if (this.groupChildren[i] == null) {
							logger.LogWarning("GroupChildren[" + i + "] is null");
						}
						else {
							this.groupChildren[i].Play();
						}
					}
				}
			}
		}

		private void DoPlay() {
			if (this.fxList != null) {
				for (int i = 0; i < this.fxList.Length; ++i) {
					if (this.fxList[i] == null) {
						continue;
					}

					// Effects that are already playing are left alone rather than restarted.
					if (!this.fxList[i].IsPlaying) {
						this.fxList[i].Play();
					}
				}
			}
		}

		public void Stop() {
			if (logger.IsDebugEnabled)
				logger.LogDebug("Stopping FX: " + this.name + " (" + this.state + ")", this);
			
			if (this.fxList != null) {
				for (int i = 0; i < this.fxList.Length; ++i) {
					if (this.fxList[i] == null) {
						continue;
					}
					this.fxList[i].Stop();
				}
			}

			if (this.advanceRoutine != null) {
				// Only a coroutine still in Delay or Duration is cancelled; in Expire or None the
				// timeline is left as it is. With autoDespawn, the object is despawned after
				// expireDelay.
				if (this.state == FXState.Delay || this.state == FXState.Duration) {
					this.StopCoroutine(this.advanceRoutine);
					this.advanceRoutine = null;
					if (autoDespawn) {
						this.state = FXState.Expire;
						PoolManagerExtensions.Despawn(this.gameObject, this.expireDelay);
					}
					else {
						this.state = FXState.None;
					}
				}
			}
			
			if (this.groupChildren != null) {
				for (int i = 0; i < this.groupChildren.Length; ++i) {
					if (this.groupChildren[i] == null) {
						logger.LogWarning("GroupChildren[" + i + "] is null");
					}
					else {
						this.groupChildren[i].Stop();
					}
				}
			}
		}

		/// <summary>
		/// Does the same as Stop for this group, but passes StopImmediate rather than Stop on to
		/// child groups.
		/// </summary>
		public void StopImmediate() {
			if (logger.IsDebugEnabled)
				logger.LogDebug("Stopping FX: " + this.name + " (" + this.state + ")", this);
			
			if (this.fxList != null) {
				for (int i = 0; i < this.fxList.Length; ++i) {
					if (this.fxList[i] == null) {
						continue;
					}
					this.fxList[i].Stop();
				}
			}

			bool running = state == FXState.Delay || state == FXState.Duration;
			if (this.advanceRoutine != null && running) {
				this.StopCoroutine(this.advanceRoutine);
				this.advanceRoutine = null;
				if (autoDespawn) {
					state = FXState.Expire;
					PoolManagerExtensions.Despawn(gameObject, expireDelay);
				}
				else {
					state = FXState.None;
				}
			}

			if (this.groupChildren != null) {
				for (int i = 0; i < this.groupChildren.Length; ++i) {
					if (this.groupChildren[i] == null) {
						logger.LogWarning("GroupChildren[" + i + "] is null");
					}
					else {
						this.groupChildren[i].StopImmediate();
					}
				}
			}
		}
	}
}
