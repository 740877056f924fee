/*
 * Manages the mech bay room and the 3D mech shown in it. EnterRoom either opens a queued menu or
 * plays the entry bark. Clicking the mech lab fills the bay panel from a cached inventory and
 * moves the camera. LoadMech starts the TransitionMech coroutine, which fades out, swaps the
 * pooled mech model under the camera controller's anchor, and fades back in. loadedMechDef and
 * loadedMech hold the requested definition and the spawned model; RemoveMech, LeaveRoom and
 * NullWidgets clear or pool them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleTech;
using BattleTech.Data;
using BattleTech.Rendering;
using BattleTech.UI;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
	public class SGRoomController_MechBay : SGRoomControllerBase
	{
		private MechBayPanel mechBay;

		public bool mechLabOpen
		{
			get
			{
				return this.mechBay.mechLab != null;
			}
		}

		public GameObject LoadedMechObject
		{
			get
			{
				if (this.loadedMech == null)
				{
					return null;
				}
				return this.loadedMech.gameObject;
			}
		}
		public override void InitWidgets()
		{
			this.mechBay = LazySingletonBehavior<UIManager>.Instance.GetOrCreateUIModule<MechBayPanel>("", true);
			this.mechBay.Init(this.simState);
			this.mechBay.Visible = false;
		}

		public override void NullWidgets()
		{
			if (this.loadedMech != null)
			{
				// The spawned model is returned to the DataManager pool under its prefab name
				// rather than destroyed.
				this.simState.DataManager.PoolGameObject(this.loadedMech.prefabName, this.loadedMech.gameObject);
				this.loadedMech = null;
			}
			this.loadedMechDef = null;
			this.mechBay.Pool(false);
			this.mechBay = null;
			this.roomManager.SetWorkQueueVisible(false);
			this.roomActive = false;
		}

		public override void RefreshData()
		{
		}

		public override bool EnterRoom()
		{
			if (!this.simState.CompanyStats.ContainsStatistic("COMPANY_HasVisitedRoom_MechBay"))
			{
				this.simState.CompanyStats.AddStatistic<bool>("COMPANY_HasVisitedRoom_MechBay", false);
			}
			
			// A queued activation opens its menu directly and returns true. Otherwise the bark
			// plays before roomActive is set, so its early return does not fire.
			switch(this.roomManager.QueuedUIActivationID)
			{
				case DropshipMenuType.MechBay:
					this.CharacterClickedOn(SimGameState.SimGameCharacterType.MECHLAB);
					this.roomActive = true;
					return true;
				case DropshipMenuType.Yang:
					this.CharacterClickedOn(SimGameState.SimGameCharacterType.YANG);
					this.roomActive = true;
					return true;
				default:
					this.PlayEnterVO();
					if (this.simState.CurDropship == DropshipType.Argo && !this.simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_MechBay"))
					{
						this.simState.CompanyStats.Set<bool>("COMPANY_HasVisitedRoom_MechBay", true);
					}
					this.roomActive = true;
					return false;
			}
		}

		public override void PlayEnterVO()
		{
			if (this.roomActive)
			{
				return;
			}
			string str = "yang";
			bool isFirstVisit = this.simState.CurDropship == DropshipType.Argo && !this.simState.CompanyStats.GetValue<bool>("COMPANY_HasVisitedRoom_MechBay");
			bool hasNews = false;
			string suffix = (!isFirstVisit) ? ((hasNews ? "_news" : "")) : "_first";
			string vo = string.Format("enterroom_{0}{1}", str, suffix);
			AudioEventManager.PlayAudioEvent("audioeventdef_simgame_vo_barks", vo, WwiseManager.GlobalAudioObject, null);
		}

		public override void LeaveRoom(bool ignoreFader = false)
		{
			this.curMenuType = DropshipMenuType.INVALID_UNSET;
			// Clearing loadedMechDef makes the next LoadMech reload even the same definition; the
			// spawned model itself stays in place.
			this.loadedMechDef = null;
			this.mechBay.Visible = false;
			this.roomManager.SetWorkQueueVisible(false);
			this.roomActive = false;
		}

		public override bool CanUseDiageticElements()
		{
			return !this.mechBay.Visible;
		}

		public override void CharacterClickedOn(SimGameState.SimGameCharacterType characterClicked)
		{
			if (this.simState.CurRoomState == DropshipLocation.MECH_BAY)
			{
				switch (characterClicked)
				{
					case SimGameState.SimGameCharacterType.YANG:
						this.simState.ConversationManager.BeginCharacterConversation(SimGameState.SimGameCharacterType.YANG);
						return;
					case SimGameState.SimGameCharacterType.MECHLAB:
						break;
					default:
						return;
				}
				// The inventory is fetched only when the cache is null or empty, and is then
				// reused on later openings.
				if (this.cachedInventory == null || this.cachedInventory.Count < 1)
				{
					this.cachedInventory = this.simState.GetAllInventoryItemDefs();
				}
				this.curMenuType = DropshipMenuType.MechBay;
				this.mechBay.SetData(this.cachedInventory);
				this.mechBay.Visible = true;
				this.roomManager.SetWorkQueueVisible(true);
				this.simState.CameraController.TransitionCamera(CameraController.CameraSimState.MECHBAY, false, false);
			}
		}

		public override bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic)
		{
			SimGameState.SimGameCharacterType simGameCharacterType = diegetic;
			if (simGameCharacterType != SimGameState.SimGameCharacterType.YANG)
			{
				if (simGameCharacterType == SimGameState.SimGameCharacterType.MECHLAB)
				{
					return true;
				}
			}
			else
			{
				return true;
			}
			return false;
		}

		public void CloseMechBay()
		{
			this.curMenuType = DropshipMenuType.INVALID_UNSET;
			this.mechBay.Visible = false;
			this.roomManager.SetWorkQueueVisible(false);
			this.simState.CameraController.TransitionCamera(CameraController.CameraSimState.SHIP, false, false);
		}

		public void SetupInitialMech()
		{
			// A negative index means no bay is occupied, and nothing is loaded.
			int firstOccupiedMechBay = this.simState.GetFirstOccupiedMechBay();
			if (firstOccupiedMechBay >= 0)
			{
				MechDef mechDef = this.simState.ActiveMechs[firstOccupiedMechBay];
				// Loads with no fade and no camera fit, and with force set, so the model is
				// rebuilt even if this definition is already recorded.
				this.LoadMech(mechDef, 0f, false, true);
			}
		}

		public void RemoveMech()
		{
			// Only the model is pooled and loadedMechDef is kept, so a LoadMech with the same
			// definition and force false will not reload it.
			if (this.loadedMech != null)
			{
				this.simState.DataManager.PoolGameObject(this.loadedMech.prefabName, this.loadedMech.gameObject);
				this.loadedMech = null;
			}
		}

		private void FitCameraToMech(GameObject mech, Camera camera)
		{
			// Merges the bounds of every renderer into one box; the mech needs at least one
			// renderer for index zero.
			Renderer[] componentsInChildren = mech.GetComponentsInChildren<Renderer>();
			Bounds bounds = componentsInChildren[0].bounds;
			for (int i = 1; i < componentsInChildren.Length; i++)
			{
				bounds.Encapsulate(componentsInChildren[i].bounds);
			}
			// The camera is first moved to the box centre's height and aimed at the centre, then
			// placed at the centre and pulled back 25 units along its forward direction.
			Vector3 position = camera.transform.position;
			position.y = bounds.center.y;
			camera.transform.position = position;
			camera.transform.LookAt(bounds.center);
			camera.transform.position = bounds.center;
			camera.transform.Translate(camera.transform.forward * -25f, Space.Self);
			// d is measured from the height-aligned position saved before the move. The field of
			// view is the vertical angle spanning the box height at distance d, converted to
			// degrees and widened by 10%. For a box 10 high at d 25: atan(10/50) is about 0.197
			// rad, doubled 0.395 rad or 22.6 degrees, giving about 24.9.
			float d = Vector3.Distance(position, bounds.center);
			camera.fieldOfView = 2f * Mathf.Atan(bounds.size.y / (2f * d)) * 57.29578f * 1.1f;
		}

		public void RefreshSelectedMechData(bool refreshPrefab = true)
		{
			// Does nothing while the bay panel is hidden.
			if (!this.mechBay.Visible)
			{
				return;
			}
			this.mechBay.ReselectMech(refreshPrefab, null);
		}

		public void LoadMech(MechDef mechDef, float fadeDuration, bool useCameraFit, bool force)
		{
			// The non-short-circuit | evaluates both sides, and a load starts when the definition
			// differs or force is set. loadedMechDef is recorded at once, so later calls with the
			// same definition during the transition are ignored.
			if (!(this.loadedMechDef == mechDef) | force)
			{
				this.loadedMechDef = mechDef;
				// The coroutine runs on the camera controller, not on this controller.
				this.simState.CameraController.StartCoroutine(this.TransitionMech(mechDef, fadeDuration, this.simState.CameraController.simCamera, useCameraFit));
			}
		}

		private IEnumerator TransitionMech(MechDef mechDef, float fadeDuration, Camera camera, bool useCameraFit)
		{
			// fadeRate is the share of each fade covered per second: a fadeDuration of 0.5 gives
			// 2, so t reaches 1 after about half a second. At zero or below, both fade loops are
			// skipped and the default rate goes unused.
			float fadeRate = 0.01f;
			if (fadeDuration > 0f)
			{
				fadeRate = 1f / fadeDuration;
			}
			float t = 0f;
			// The spin and light effects run only in the mech bay, and only when a spin transform
			// exists.
			bool spinRoom = this.simState.CurRoomState == DropshipLocation.MECH_BAY && this.simState.CameraController.mechLabSpin != null;
			if (spinRoom && this.simState.CameraController.mechBay != null)
			{
				this.simState.CameraController.mechBay.SetLightRotation(true);
			}
			if (fadeDuration > 0f)
			{
				// Lowers postProcess.fade from 1 to 0 while turning the spin transform from 0 to 2
				// degrees about y. The lights reach full brightness once t reaches 0.25.
				while (t <= 1f)
				{
					float fade = Mathf.Lerp(1f, 0f, t);
					this.simState.CameraController.postProcess.fade = fade;
					t += fadeRate * Time.deltaTime;
					if (spinRoom)
					{
						float y = Mathf.SmoothStep(0f, 2f, t);
						Quaternion localRotation = default(Quaternion);
						localRotation.eulerAngles = new Vector3(0f, y, 0f);
						this.simState.CameraController.mechLabSpin.transform.localRotation = localRotation;
						if (this.simState.CameraController.mechBay != null)
						{
							float brightness = Mathf.Clamp01(t / 0.25f);
							this.simState.CameraController.mechBay.SetLightBrightness(brightness);
							this.simState.CameraController.mechBay.SetLightRotation(true);
						}
					}
					yield return null;
				}
			}
			if (fadeDuration > 0f)
			{
				this.simState.CameraController.postProcess.fade = 0f;
			}
			// The old model is pooled only after the fade-out, so it stays visible until the
			// screen has faded.
			if (this.loadedMech != null)
			{
				this.simState.DataManager.PoolGameObject(this.loadedMech.prefabName, this.loadedMech.gameObject);
				this.loadedMech = null;
			}
			Transform mechAnchor = this.simState.CameraController.MechAnchor;
			if (mechAnchor.childCount > 0)
			{
				logger.Log("MechBay.TransitionMech: MechAnchor still contains a gameObject after clearing loadedMech. Force-clearing transform hierarchy.");
				// Children are destroyed from the last index down. DetachChildren follows because
				// Unity's Destroy only takes effect at the end of the frame, and the objects would
				// otherwise still count under the anchor.
				for (int i = mechAnchor.childCount - 1; i >= 0; i--)
				{
					UnityEngine.Object.Destroy(mechAnchor.GetChild(i).gameObject);
				}
				mechAnchor.DetachChildren();
			}
			if (mechDef != null)
			{
				// The prefab base comes from the chassis unless an override is set, in which case
				// its chrPrfMech_ prefix is stripped. An override of chrPrfMech_X gives
				// chrPrfComp_X_simgame.
				string a;
				if (string.IsNullOrEmpty(mechDef.prefabOverride))
				{
					a = mechDef.Chassis.PrefabBase;
				}
				else
				{
					a = mechDef.prefabOverride.Replace("chrPrfMech_", "");
				}
				string mechPrefabName = string.Format("chrPrfComp_{0}_simgame", a);
				// prefabsLoaded is reset here and set by the request's completion callback; the
				// loop below yields each frame until the callback fires.
				this.prefabsLoaded = false;
				LoadRequest loadRequest = this.simState.DataManager.CreateLoadRequest(delegate(LoadRequest request)
				{
					this.prefabsLoaded = true;
				}, false);
				if (!string.IsNullOrEmpty(mechDef.prefabOverride))
				{
					// With an override, the chassis' base prefab is requested as well as the
					// simgame prefab.
					loadRequest.AddBlindLoadRequest(BattleTechResourceType.Prefab, this.simState.DataManager.Unlocks.GetBasePrefabIdForPrefabId(mechDef.Chassis.PrefabIdentifier), new bool?(false));
				}
				loadRequest.AddBlindLoadRequest(BattleTechResourceType.Prefab, mechPrefabName, new bool?(false));
				loadRequest.ProcessRequests(1000u);
				while (!this.prefabsLoaded)
				{
					yield return null;
				}
				// If instantiation returns null, loadedMech stays null and the paint selector is
				// still refreshed.
				GameObject gameObject = this.simState.DataManager.PooledInstantiate(mechPrefabName, BattleTechResourceType.Prefab, null, null, null);
				if (gameObject != null)
				{
					this.loadedMech = gameObject.GetComponent<MechRepresentationSimGame>();
					this.loadedMech.Init(this.simState.DataManager, mechDef, this.simState.CameraController.MechAnchor, this.simState.Player1sMercUnitHeraldryDef);
					foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
					{
						renderer.gameObject.layer = LayerMask.NameToLayer("Characters");
					}
					BTLightController.ResetAllShadowIndicies();
				}
				this.mechBay.RefreshPaintSelector();
			}
			bool camSet = false;
			// The camera is fitted now only if it is not mid-transition; otherwise the fit waits
			// until the camera stops, further below.
			if (useCameraFit && this.loadedMech != null && !this.simState.CameraController.CameraMoving)
			{
				this.FitCameraToMech(this.loadedMech.gameObject, camera);
				camSet = true;
			}
			if (fadeDuration > 0f)
			{
				t = 0f;
				// Raises the fade from 0 back to 1 while turning the spin transform from -2 to 0
				// degrees. The lights dim to zero over the last quarter, as t passes 0.75.
				while (t <= 1f)
				{
					float fade = Mathf.Lerp(0f, 1f, t);
					this.simState.CameraController.postProcess.fade = fade;
					t += fadeRate * Time.deltaTime;
					if (spinRoom)
					{
						float y = Mathf.SmoothStep(-2f, 0f, t);
						Quaternion localRotation = default(Quaternion);
						localRotation.eulerAngles = new Vector3(0f, y, 0f);
						this.simState.CameraController.mechLabSpin.transform.localRotation = localRotation;
						if (this.simState.CameraController.mechBay != null)
						{
							float brightness = Mathf.Clamp01((1f - t) / 0.25f);
							this.simState.CameraController.mechBay.SetLightBrightness(brightness);
						}
					}
					yield return null;
				}
				this.simState.CameraController.postProcess.fade = 1f;
			}
			// The spin and lights are reset here, also when no fade ran.
			if (spinRoom)
			{
				this.simState.CameraController.mechLabSpin.transform.localRotation = Quaternion.identity;
				if (this.simState.CameraController.mechBay != null)
				{
					this.simState.CameraController.mechBay.SetLightRotation(false);
					this.simState.CameraController.mechBay.SetLightBrightness(0f);
				}
			}
			while (this.simState.CameraController.CameraMoving)
			{
				yield return null;
			}
			if (useCameraFit && !camSet && this.loadedMech != null)
			{
				this.FitCameraToMech(this.loadedMech.gameObject, camera);
			}
			// Queued interrupts are shown only after the mech and camera have settled.
			this.simState.GetInterruptQueue().DisplayIfAvailable();
			yield break;
		}

		public override DropshipMenuType GetCurrentMenu()
		{
			return this.curMenuType;
		}

		public void CloseShop()
		{
			// Needs an open mech lab; IsShopOpen below checks for one.
			this.mechBay.mechLab.CloseShop();
		}

		public bool IsShopOpen()
		{
			return this.mechBay != null && this.mechBay.mechLab != null && this.mechBay.mechLab.IsShopOpen();
		}

		[NonSerialized]
		[fastJSON.JsonIgnore]
		private static ZENVORIA.Logging.ILog logger = ZENVORIA.Logging.Logger.GetLogger("SimGameState");

		private List<MechComponentRef> cachedInventory;

		private MechDef loadedMechDef;

		private MechRepresentationSimGame loadedMech;

		/// <summary>
		/// Written by the load callback in TransitionMech and polled by the same coroutine.
		/// </summary>
		public bool prefabsLoaded;
	}
}
