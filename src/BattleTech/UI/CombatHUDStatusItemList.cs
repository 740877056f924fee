/*
 * Manages a fixed pool of CombatHUDStatusStackItem children that are collected once by Init.
 * ShowItem takes the first free item and fills it with an icon or a number plus hover text.
 * ClearAllStatuses frees every item, and UpdateStatusVisibilities then applies each item's in-use
 * state to its GameObject. Nothing new is created when the pool runs out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SVGImporter;
using Localize;

namespace BattleTech.UI
{
	public class CombatHUDStatusItemList : MonoBehaviour
	{

		private CombatHUD HUD;

		private List<CombatHUDStatusStackItem> stackItems = new List<CombatHUDStatusStackItem>();
		public int Count { get {
				if (stackItems != null) return stackItems.Count;
				return 0;
			} }

		public bool IsDisplayingAnyStatus {
			get {
				for(int i = 0; i < stackItems.Count; i++)
				{
					if(stackItems[i].IsInUse)
					{
						return true;
					}
				}

				return false;
			}
		}

		public int DisplayedStatusCount {
			get {
				int count = 0;
				for(int i = 0; i < stackItems.Count; i++)
				{
					if(stackItems[i].IsInUse)
					{
						count++;
					}
				}
				return count;
			}
		}

		public bool IsInitialized { get; private set; }

		/// <summary>
		/// HUD is updated on every call, but the child items are collected and initialized only on
		/// the first call.
		/// </summary>
		public void Init(CombatHUD HUD, CombatHUDTooltipHoverElement.ToolTipOrientation toolTipOrientation, Vector3 toolTipOffset)
		{
			this.HUD = HUD;
			if (IsInitialized)
			{
				return;
			}
			IsInitialized = true;

			base.GetComponentsInChildren<CombatHUDStatusStackItem>(true, stackItems);
			for (int i = 0; i < stackItems.Count; i++)
			{
				stackItems[i].Init(HUD, toolTipOrientation, toolTipOffset, true);
			}
		}

		/// <summary>
		/// Returns the first item that is not in use, scanning in child order. When all items are
		/// busy, it logs an error and returns null.
		/// </summary>
		private CombatHUDStatusStackItem GetFreeStackItem()
		{
			for(int i = 0; i < stackItems.Count; i++)
			{ 
				if (!stackItems[i].IsInUse)
				{
					return stackItems[i];
				}
			}

			Debug.LogError($"============> Error - need more StackItems in ", this);
			return null;
		}

		/// <summary>
		/// Resolves the icon name through the SVG cache. An unknown name logs an error and returns
		/// null without using up a pool item.
		/// </summary>
		public CombatHUDStatusStackItem ShowItem(String icon, Text description, List<Text> buffs, List<Text> debuffs)
		{
			SVGAsset asset = HUD.Combat.DataManager.SVGCache.GetAsset(icon);
			if(asset != null)
			{
				return ShowItem(asset, description, buffs, debuffs);
			}

			Debug.LogError($"Could not find icon {icon} for status panel.");
			return null;
		}

		/// <summary>
		/// Returns null when the pool is exhausted; callers must handle that case.
		/// </summary>
		public CombatHUDStatusStackItem ShowItem(SVGAsset icon, Text description, List<Text> buffs, List<Text> debuffs)
		{

			CombatHUDStatusStackItem result = GetFreeStackItem();

			if(result != null)
			{
				result.ShowIcon(icon, description, buffs, debuffs);
			}

			return result;
		}

		public CombatHUDStatusStackItem ShowItem(int number, Text description, List<Text> buffs, List<Text> debuffs)
		{
			CombatHUDStatusStackItem result = GetFreeStackItem();

			if (result != null)
			{
				result.ShowNumber(number, description, buffs, debuffs);
			}

			return result;
		}

		public void SetAllStackItemStates(ButtonState newState)
		{
			for (int i = 0; i < stackItems.Count; i++)
			{
				stackItems[i].SetState(newState, false);
			}
		}

		/// <summary>
		/// Only clears the in-use flags. Items stay visible until UpdateStatusVisibilities runs.
		/// </summary>
		public void ClearAllStatuses()
		{
			for (int i = 0; i < stackItems.Count; i++)
			{
				stackItems[i].Free();
			}
		}

		public void UpdateStatusVisibilities()
		{
			for (int i = 0; i < this.stackItems.Count; i++)
			{
				this.stackItems[i].UpdateVisibility();
			}
		}

	}
}
