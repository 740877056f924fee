using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BattleTech
{
	// Token: 0x02004F24 RID: 20260
	public class SpaceFeatureSelector : MonoBehaviour
	{
		// Token: 0x17003AC2 RID: 15042
		// (get) Token: 0x06003E47 RID: 15943 RVA: 0x0011C804 File Offset: 0x0011AC04
		private SimGameSpaceController controller
		{
			get
			{
				if (this._controller == null)
				{
					this._controller = UnityEngine.Object.FindObjectOfType<SimGameSpaceController>();
				}
				return this._controller;
			}
		}

		// Token: 0x06003E48 RID: 15944 RVA: 0x0011C82B File Offset: 0x0011AC2B
		private void OnEnable()
		{
			this.lastSet = this.controller.GetCurrentSystemDef();
			// With no current system, nothing is applied and features keep their previous state. A
			// SimGameSpaceController must exist, since it is used without a check.
			if (this.lastSet != null)
			{
				this.SetFeatures(SimGameSpaceController.GetFeatureTags(this.lastSet));
			}
		}

		// Token: 0x06003E49 RID: 15945 RVA: 0x0011C85C File Offset: 0x0011AC5C
		private void OnDisable()
		{
			// Every feature is hidden on disable, so after the next enable only the current tags
			// decide what shows.
			if (this.moon01 != null)
			{
				this.moon01.SetActive(false);
			}
			if (this.moon02 != null)
			{
				this.moon02.SetActive(false);
			}
			if (this.moon03 != null)
			{
				this.moon03.SetActive(false);
			}
			if (this.rings != null)
			{
				this.rings.SetActive(false);
			}
			if (this.comet != null)
			{
				this.comet.SetActive(false);
			}
			if (this.gasGiant != null)
			{
				this.gasGiant.SetActive(false);
			}
			if (this.asteroids != null)
			{
				this.asteroids.SetActive(false);
			}
		}

		// Token: 0x06003E4A RID: 15946 RVA: 0x0011C90C File Offset: 0x0011AD0C
		public void Refresh()
		{
			StarSystemDef currentSystemDef = this.controller.GetCurrentSystemDef();
			if (currentSystemDef == null)
			{
				return;
			}
			// Refresh skips work when the current system equals the one last applied. ForceRefresh
			// reapplies the tags even for an unchanged system.
			if (this.lastSet == currentSystemDef)
			{
				return;
			}
			this.lastSet = currentSystemDef;
			this.SetFeatures(SimGameSpaceController.GetFeatureTags(this.lastSet));
		}

		// Token: 0x06003E4B RID: 15947 RVA: 0x0011C948 File Offset: 0x0011AD48
		public void ForceRefresh()
		{
			StarSystemDef currentSystemDef = this.controller.GetCurrentSystemDef();
			if (currentSystemDef == null)
			{
				return;
			}
			this.lastSet = currentSystemDef;
			this.SetFeatures(SimGameSpaceController.GetFeatureTags(this.lastSet));
		}

		// Token: 0x06003E4C RID: 15948 RVA: 0x0011C97C File Offset: 0x0011AD7C
		private void SetFeatures(List<string> tags)
		{
			// Unassigned objects are skipped. Tags must not be null.
			if (this.moon01 != null)
			{
				// A gas giant tag shows all three moons whatever their own tags say.
				this.moon01.SetActive(tags.Contains("moon01") || tags.Contains("gasgiant"));
			}
			if (this.moon02 != null)
			{
				this.moon02.SetActive(tags.Contains("moon02") || tags.Contains("gasgiant"));
			}
			if (this.moon03 != null)
			{
				this.moon03.SetActive(tags.Contains("moon03") || tags.Contains("gasgiant"));
			}
			if (this.rings != null)
			{
				this.rings.SetActive(tags.Contains("rings"));
			}
			if (this.comet != null)
			{
				this.comet.SetActive(tags.Contains("comet"));
			}
			if (this.gasGiant != null)
			{
				this.gasGiant.SetActive(tags.Contains("gasgiant"));
			}
			if (this.asteroids != null)
			{
				this.asteroids.SetActive(tags.Contains("asteroids"));
			}
			// The controller is told about the gas giant even when no gasGiant object is assigned.
			this.controller.SetGasGiantTag(tags.Contains("gasgiant"));
		}

		// Token: 0x04031403 RID: 320515
		public GameObject moon01;

		// Token: 0x04031404 RID: 320516
		public GameObject moon02;

		// Token: 0x04031405 RID: 320517
		public GameObject moon03;

		// Token: 0x04031406 RID: 320518
		public GameObject rings;

		// Token: 0x04031407 RID: 320519
		public GameObject comet;

		// Token: 0x04031408 RID: 320520
		public GameObject gasGiant;

		// Token: 0x04031409 RID: 320521
		public GameObject asteroids;

		// Token: 0x0403140A RID: 320522
		private StarSystemDef lastSet;

		// Token: 0x0403140B RID: 320523
		private SimGameSpaceController _controller;
	}
}
