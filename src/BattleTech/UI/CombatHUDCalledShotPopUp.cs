/*
 * Drives the called-shot popup. It shows an armor readout for the targeted mech or vehicle, a
 * reticle with a hit chance for each hittable location, and the name of the hovered location.
 * Setting DisplayedActor casts the actor to mech or vehicle and swaps which readout is active.
 * Setting ShownAttackDirection then loads the matching hit table, so the actor must be set first
 * or no table is built. Each frame, Update closes the popup unless the active fire state still
 * needs a called shot, and otherwise redraws the mech or vehicle view.
 */
using BattleTech;
using BattleTech.UI;
using BattleTech.UI.TMProWrapper;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
	[UIModule.PrefabNameAttr("uixPrfPanel_calledShotPopup")]
	public class CombatHUDCalledShotPopUp : UIModule
	{
		private CombatHUD HUD;

		public LocalizableText locationNameText;

		[Header("--- Mech ---")]
		public HUDMechArmorReadout MechArmorDisplay;
		[Header("--- Vehicle ---")]
		public HUDVehicleArmorReadout VehicleArmorDisplay;

		public GameObject FrontComponents;

		public GameObject RearComponents;

		public GameObject[] ShownTargetReticles;
		/// <summary>
		/// Init fills these from each entry of ShownTargetReticles, index for index, so they have
		/// the same length and must be rebuilt if that array changes.
		/// </summary>
		private LocalizableText[] reticleTexts;
		private SVGImporter.SVGImage[] reticleImages;

		public GameObject[] ShownVTargetReticles;
		private LocalizableText[] vReticleTexts;
		private SVGImporter.SVGImage[] vReticleImages;

		/// <summary>
		/// displayedMech and displayedVehicle are set only by the DisplayedActor setter with
		/// as-casts, so each is null when the actor is of the other type.
		/// </summary>
		private AbstractActor displayedActor;
		private Mech displayedMech;
		private Vehicle displayedVehicle;
		private AttackDirection shownAttackDirection;
		/// <summary>
		/// Every assignment, null included, recasts the actor and calls RefreshActorInfo, so the
		/// readouts and their visibility change at once.
		/// </summary>
		public AbstractActor DisplayedActor
		{
			get => displayedActor;
			set
			{
				displayedActor = value;
				displayedMech = displayedActor as Mech;
				displayedVehicle = displayedActor as Vehicle;
				RefreshActorInfo();
			}
		}

		/// <summary>
		/// A rear attack shows the rear component set and any other direction shows the front set.
		/// The hit table is reloaded for the new direction and the hovered location is cleared,
		/// since its percentages belonged to the old table. With no mech or vehicle displayed, only
		/// the stored direction changes.
		/// </summary>
		public AttackDirection ShownAttackDirection
		{
			get => shownAttackDirection;
			set 
			{
				shownAttackDirection = value;
				if (displayedMech != null)
				{
					if (shownAttackDirection == AttackDirection.FromBack)
					{
						FrontComponents.SetActive(false);
						RearComponents.SetActive(true);
					}
					else
					{
						FrontComponents.SetActive(true);
						RearComponents.SetActive(false);
					}

					currentHitTable = HUD.Combat.HitLocation.GetMechHitTable(shownAttackDirection, false);
					if (MechArmorDisplay.HoveredArmor != ArmorLocation.None)
					{
						MechArmorDisplay.ClearHoveredArmor(MechArmorDisplay.HoveredArmor);
						return;
					}
				}
				else if( displayedVehicle != null)
				{
					currentVHitTable = HUD.Combat.HitLocation.GetVehicleHitTable(shownAttackDirection, false);
					if (VehicleArmorDisplay.HoveredArmor != VehicleChassisLocations.None)
					{
						VehicleArmorDisplay.ClearHoveredArmor(VehicleArmorDisplay.HoveredArmor);
					}
				}

				return;
			}
		}

		/// <summary>
		/// Maps location to hit weight. It stays null until ShownAttackDirection is set while a
		/// mech is displayed, and the per-frame mech update reads it, so the direction must be set
		/// before the popup shows a mech.
		/// </summary>
		private Dictionary<ArmorLocation, int> currentHitTable { get; set; }
		private Dictionary<VehicleChassisLocations, int> currentVHitTable { get; set; }

		/// <summary>
		/// Must run before the first Update because it builds the reticle text and image arrays.
		/// Resetting DisplayedActor to null first clears both readouts' targets.
		/// </summary>
		public void Init(CombatHUD HUD)
		{
			this.HUD = HUD;
			this.DisplayedActor = null;

			MechArmorDisplay.Init(HUD, true, false, false);
			VehicleArmorDisplay.Init(HUD, true);

			reticleTexts = new LocalizableText[ShownTargetReticles.Length];
			reticleImages = new SVGImporter.SVGImage[ShownTargetReticles.Length];
			for (int i = 0; i < ShownTargetReticles.Length; i++)
			{
				// The true argument makes the search include inactive children, so a reticle whose
				// image is currently hidden is still found.
				reticleTexts[i] = ShownTargetReticles[i].GetComponentInChildren<LocalizableText>(true);
				reticleImages[i] = ShownTargetReticles[i].GetComponentInChildren<SVGImporter.SVGImage>(true);
			}

			vReticleTexts = new LocalizableText[ShownVTargetReticles.Length];
			vReticleImages = new SVGImporter.SVGImage[ShownVTargetReticles.Length];

			for (int i = 0; i < ShownVTargetReticles.Length; i++)
			{
				vReticleTexts[i] = ShownVTargetReticles[i].GetComponentInChildren<LocalizableText>(true);
				vReticleImages[i] = ShownVTargetReticles[i].GetComponentInChildren<SVGImporter.SVGImage>(true);
			}
		}

		protected override void Update()
		{
			base.Update();

			if (!this.Visible)
			{
				return;
			}

			// With no active selection state there is nothing to call a shot on, so the popup
			// closes itself.
			if (this.HUD.SelectionHandler.ActiveState == null)
			{
				this.Visible = false;
			}
			else
			{
				SelectionStateFire selectionStateFire = this.HUD.SelectionHandler.ActiveState as SelectionStateFire;
				// Any non-fire state, a fire state that no longer needs a called shot, or one that
				// already has its called shot closes the popup.
				if (selectionStateFire == null || !selectionStateFire.NeedsCalledShot || selectionStateFire.HasCalledShot)
				{
					this.Visible = false;
				}
				else
				{
					if (displayedMech != null)
					{
						UpdateMechDisplay();

					}
					else if (displayedVehicle != null)
					{
						UpdateVehicleDisplay();
					}
				}
			}
		}

		/// <summary>
		/// Used only for rear attacks, where arm and leg slots get no reticle.
		/// </summary>
		private bool IsArmsOrlegs(ArmorLocation thisLoc)
		{
			return thisLoc == ArmorLocation.LeftArm || thisLoc == ArmorLocation.RightArm || thisLoc == ArmorLocation.LeftLeg || thisLoc == ArmorLocation.RightLeg;
		}



		/// <summary>
		/// Runs every frame: the label, then the 8 reticle slots, then the readout. A slot shows a
		/// reticle only if its location has non-zero weight in the current table and, on a rear
		/// attack, is not an arm or leg. The hovered slot is drawn gold at size 18 with its image
		/// shown. All other slots are white at size 16 with the image hidden.
		/// </summary>
		private void UpdateMechDisplay()
		{
			// isFlipped takes the readout's flip setting for the attacked side; with isRearAttack it
			// decides which location each of the 8 slots maps to.
			bool isRearAttack = this.shownAttackDirection == AttackDirection.FromBack;
			bool isFlipped = isRearAttack ? this.MechArmorDisplay.flipRearDisplay : this.MechArmorDisplay.flipFrontDisplay;
			ArmorLocation hoveredArmor = this.MechArmorDisplay.HoveredArmor;
			// A hovered location counts as a target only if it is a real location with non-zero
			// weight for this attack direction.
			bool hasTarget = hoveredArmor != ArmorLocation.None && hoveredArmor != ArmorLocation.Invalid
				&& this.currentHitTable.ContainsKey(hoveredArmor) && this.currentHitTable[hoveredArmor] != 0;

			if (hasTarget)
			{
				Localize.Text longArmorLocation = Mech.GetLongArmorLocation(hoveredArmor);

				if (this.locationNameText.text != longArmorLocation.ToString(true))
				{
					this.locationNameText.SetText(longArmorLocation);
				}
			}
			else
			{
				locationNameText.SetText("-choose target-", Array.Empty<object>());
			}

			for (int i = 0; i < 8; i++)
			{
				// Slot i maps to a location that depends on direction and flip, so the same slot
				// index can mean different locations front and rear.
				ArmorLocation armorLocationFromIndex = HUDMechArmorReadout.GetArmorLocationFromIndex(i, isRearAttack, isFlipped);
				if (this.currentHitTable.ContainsKey(armorLocationFromIndex) && this.currentHitTable[armorLocationFromIndex] != 0 &&  (!isRearAttack || !IsArmsOrlegs(armorLocationFromIndex)))
				{
					if (!this.ShownTargetReticles[i].transform.parent.gameObject.activeSelf)
					{
						this.ShownTargetReticles[i].transform.parent.gameObject.SetActive(true);
					}
					// Each percentage is computed against the hovered location, so moving the
					// hover changes every slot's number, not only the hovered one.
					this.reticleTexts[i].SetText(string.Format("{0}", this.GetHitPercent(armorLocationFromIndex, hoveredArmor)), Array.Empty<object>());

					if (armorLocationFromIndex == hoveredArmor)
					{
						this.reticleTexts[i].color = this.uiManager.UIColorRefs.gold;
						this.reticleTexts[i].fontSize = 18f;

						if (!this.reticleImages[i].gameObject.activeSelf)
						{
							this.reticleImages[i].gameObject.SetActive(true);
						}
					}
					else
					{
						this.reticleTexts[i].color = this.uiManager.UIColorRefs.white;
						this.reticleTexts[i].fontSize = 16f;

						if (this.reticleImages[i].gameObject.activeSelf)
						{
							this.reticleImages[i].gameObject.SetActive(false);
						}
					}

				}
				else if (this.ShownTargetReticles[i].transform.parent.gameObject.activeSelf)
				{
					this.ShownTargetReticles[i].transform.parent.gameObject.SetActive(false);
				}
			}

			this.UpdateStructureAndArmor();
		}


		/// <summary>
		/// Vehicle version of UpdateMechDisplay over 5 slots, with no rear filtering or flip. The
		/// label is rewritten only when its text differs.
		/// </summary>
		private void UpdateVehicleDisplay()
		{
			VehicleChassisLocations hoveredArmor = this.VehicleArmorDisplay.HoveredArmor;
			bool hasTarget = hoveredArmor != VehicleChassisLocations.None && hoveredArmor != VehicleChassisLocations.Invalid
				&& this.currentVHitTable.ContainsKey(hoveredArmor) && this.currentVHitTable[hoveredArmor] != 0;

			if (hasTarget)
			{
				string longChassisLocation = Vehicle.GetLongChassisLocation(hoveredArmor);

				if (this.locationNameText.text != longChassisLocation)
				{
					this.locationNameText.SetText(longChassisLocation, Array.Empty<object>());
				}
			}
			else if (this.locationNameText.text != "-choose target-")
			{
				locationNameText.SetText("-choose target-", Array.Empty<object>());
			}

			for (int i = 0; i < 5; i++)
			{
				VehicleChassisLocations chassisLocationFromIndex = HUDVehicleArmorReadout.GetVCLocationFromIndex(i);
				if (this.currentVHitTable.ContainsKey(chassisLocationFromIndex) && this.currentVHitTable[chassisLocationFromIndex] != 0)
				{
					// This toggles the reticle's parent, while ShowVehicleDisplay toggles slot 0's
					// reticle itself by turret, so the two settings don't overwrite each other.
					if (!this.ShownVTargetReticles[i].transform.parent.gameObject.activeSelf)
					{
						this.ShownVTargetReticles[i].transform.parent.gameObject.SetActive(true);
					}
					this.vReticleTexts[i].SetText(string.Format("{0}", this.GetHitPercent(chassisLocationFromIndex, hoveredArmor)), Array.Empty<object>());

					if (chassisLocationFromIndex == hoveredArmor)
					{
						this.vReticleTexts[i].color = this.uiManager.UIColorRefs.gold;
						this.vReticleTexts[i].fontSize = 18f;


						if (!this.vReticleImages[i].gameObject.activeSelf)
						{
							this.vReticleImages[i].gameObject.SetActive(true);
						}
					}
					else
					{
						this.vReticleTexts[i].color = this.uiManager.UIColorRefs.white;
						this.vReticleTexts[i].fontSize = 16f;

						if (this.vReticleImages[i].gameObject.activeSelf)
						{
							this.vReticleImages[i].gameObject.SetActive(false);
						}
					}

				}
				else if (this.ShownVTargetReticles[i].transform.parent.gameObject.activeSelf)
				{
					this.ShownVTargetReticles[i].transform.parent.gameObject.SetActive(false);
				}
			}

			this.UpdateVehicleStructureAndArmor();
		}

		/// <summary>
		/// Adds up all table weights after multiplying the targeted location's weight by the
		/// selected actor's CalledShotBonusMultiplier and truncating to int. It then returns this
		/// location's share, rounded to a whole percent. Example: weights A 10, B 20, C 10,
		/// multiplier 2, A targeted: A becomes 20 and the total is 50, so A gives "40%" and C gives
		/// "20%". A location missing from the table gives "0%".
		/// </summary>
		private string GetHitPercent(ArmorLocation location, ArmorLocation targetedLocation)
		{
			int totalWeight = 0;
			int locationWeight = 0;
			foreach (KeyValuePair<ArmorLocation, int> keyValuePair in this.currentHitTable)
			{
				int weight = keyValuePair.Value;
				if (keyValuePair.Key.Equals(targetedLocation))
				{
					weight = (int)(weight * this.HUD.SelectedActor.CalledShotBonusMultiplier);
				}

				if (keyValuePair.Key.Equals(location))
				{
					locationWeight = weight;
				}
				totalWeight += weight;
			}

			var percent = Mathf.RoundToInt(locationWeight / (float)totalWeight * 100f);

			return $"{percent}%";
		}
		private string GetHitPercent(VehicleChassisLocations location, VehicleChassisLocations targetedLocation)
		{
			var totalWeight = 0;
			var locationWeight = 0;
			foreach (var keyValuePair in this.currentVHitTable)
			{
				var weight = keyValuePair.Value;
				if (keyValuePair.Key.Equals(targetedLocation))
				{
					weight = (int)(weight * this.HUD.SelectedActor.CalledShotBonusMultiplier);
				}

				if (keyValuePair.Key.Equals(location))
				{
					locationWeight = weight;
				}
				totalWeight += weight;
			}

			var percent = Mathf.RoundToInt(locationWeight / (float)totalWeight * 100f);

			return $"{percent}%";
		}

		public void OnCombatGameDestroyed()
		{
		}

		/// <summary>
		/// A null actor only clears both readouts' targets and leaves their game objects as they
		/// are. A mech or vehicle is assigned to its readout, which is then shown while the other
		/// is hidden.
		/// </summary>
		public void RefreshActorInfo()
		{
			if (this.displayedActor == null)
			{
				this.MechArmorDisplay.DisplayedMech = null;
				this.VehicleArmorDisplay.DisplayedVehicle = null;
				return;
			}
			if (this.displayedMech != null)
			{
				this.MechArmorDisplay.DisplayedMech = this.displayedMech;
				this.ShowMechDisplay();
				return;

			}
			else if (this.displayedVehicle != null)
			{
				this.VehicleArmorDisplay.DisplayedVehicle = this.displayedVehicle;
				this.ShowVehicleDisplay();
				return;
			}
		}
		/// <summary>
		/// Hides the mech readout, shows slot 0's reticle only when the chassis has a turret, then
		/// shows the vehicle readout and refreshes its values.
		/// </summary>
		private void ShowVehicleDisplay()
		{
			if (this.MechArmorDisplay.gameObject.activeSelf)
			{
				this.MechArmorDisplay.gameObject.SetActive(false);
			}
			if (this.displayedVehicle.VehicleDef.Chassis.HasTurret)
			{
				this.ShownVTargetReticles[0].SetActive(true);
			}
			else
			{
				this.ShownVTargetReticles[0].SetActive(false);
			}

            if (!this.VehicleArmorDisplay.gameObject.activeSelf)
            {
                this.VehicleArmorDisplay.gameObject.SetActive(true);
            }
            this.UpdateVehicleStructureAndArmor();
        }
		private void ShowMechDisplay()
		{
			if (!this.MechArmorDisplay.gameObject.activeSelf)
			{
				this.MechArmorDisplay.gameObject.SetActive(true);
			}

			if (this.VehicleArmorDisplay.gameObject.activeSelf)
			{
				this.VehicleArmorDisplay.gameObject.SetActive(false);
			}
			this.UpdateStructureAndArmor();
		}

		/// <summary>
		/// Gated on UnitType rather than on the cached mech, and it reads displayedActor, so a
		/// non-null actor is expected.
		/// </summary>
		private void UpdateStructureAndArmor()
		{
			if (this.displayedActor.UnitType == UnitType.Mech)
			{
				this.MechArmorDisplay.UpdateMechStructureAndArmor(this.shownAttackDirection);
			}
		}
        /// <summary>
        /// Vehicle counterpart, gated on UnitType.Vehicle.
        /// </summary>
        private void UpdateVehicleStructureAndArmor()
        {
			if (this.displayedActor.UnitType == UnitType.Vehicle)
			{
				this.VehicleArmorDisplay.UpdateVehicleStructureAndArmor(this.shownAttackDirection);
			}
        }
    }
}
