/*
 * Shows status messages as a vertical stack built from a fixed set of child items that are
 * recycled rather than created. Messages go into msgQueue through AddFloatie(FloatieMessage).
 * Update releases at most one per frame, once timeBetweenFloaties has passed since the last one
 * was shown. Showing a message takes the item at the end of floatieList, fills in its text, icon
 * and color, and moves it to the front. The list therefore runs newest first, and the oldest item
 * is the next to be reused. Update lays the active items out upward from the bottom and slides the
 * stack up as a new item arrives.
 */
using System.Collections.Generic;
using ZENVORIA;
using UnityEngine;

namespace BattleTech.UI
{
	public class CombatHUDFloatieStack : MonoBehaviour
	{
		private CombatGameState Combat { get; set; }

		private CombatHUD HUD { get; set; }

		/// <summary>
		/// Collects every CombatHUDStatusStackItem under this object, inactive ones included, so
		/// the item count is fixed here and bounds how many messages can be on screen at once.
		/// </summary>
		public void Init(CombatGameState Combat, CombatHUD HUD)
		{
			this.Combat = Combat;
			this.HUD = HUD;
			this.floatieList = new List<CombatHUDStatusStackItem>(base.GetComponentsInChildren<CombatHUDStatusStackItem>(true));
			foreach (CombatHUDStatusStackItem combatHUDStatusStackItem in this.floatieList)
			{
				combatHUDStatusStackItem.Init(HUD, CombatHUDTooltipHoverElement.ToolTipOrientation.Up, this.toolTipOffset, true);
			}
		}

		private void Update()
		{
			Vector3 itemPosition = Vector3.zero;
			// timeLastFloatieShown starts at zero, so the first queued message waits until game
			// time passes timeBetweenFloaties.
			float timeSinceLastShown = Time.time - this.timeLastFloatieShown;
			// Only one message is taken per frame, even when several are overdue.
			if (this.msgQueue.Count > 0 && timeSinceLastShown > this.timeBetweenFloaties)
			{
				FloatieMessage floatieMessage = this.msgQueue.Dequeue();
				this.AddFloatie(floatieMessage.text, floatieMessage.nature);
			}
			if (this.floatieList.Count > 0)
			{
				if (timeSinceLastShown < this.timeBetweenFloaties)
				{
					// The stack starts lowered and rises into place. For example, with a 40-unit
					// item, timeSinceLastShown 0.1 and an interval of 0.25, the offset is
					// -40 * (1 - 0.4) = -24.
					itemPosition.y -= this.floatieList[0].rectTransform.sizeDelta.y * (1f - timeSinceLastShown / this.timeBetweenFloaties);
				}
				// Each active item sits on top of the previous one. For example, with 40-unit
				// items, padding 2 and no offset, the items are placed at y 0, 42 and 84.
				for (int i = 0; i < this.floatieList.Count; i++)
				{
					// Stops at the first inactive item. Shown items are activated and inserted at
					// the front, so active items gather at the start of the list.
					if (!this.floatieList[i].gameObject.activeSelf)
					{
						break;
					}
					this.floatieList[i].rectTransform.localPosition = itemPosition;
					itemPosition.y += this.floatieList[i].rectTransform.sizeDelta.y + this.listPaddingY;
				}
			}
		}

		/// <summary>
		/// While the HUD suppresses pilot injuries, PilotInjury messages are dropped here and never
		/// queued; every other message waits in msgQueue.
		/// </summary>
		public void AddFloatie(FloatieMessage message)
		{
			if (this.HUD.PilotInjuriesSuppressed)
			{
				if (message.nature == FloatieMessage.MessageNature.PilotInjury)
				{
					return;
				}
			}
			this.msgQueue.Enqueue(message);
		}

		/// <summary>
		/// Shows a message at once, bypassing msgQueue, and resets timeLastFloatieShown so that
		/// queued messages wait a full interval after it. Null or empty text does nothing and
		/// leaves the timer alone. It needs at least one item from Init, because it reuses the last
		/// one.
		/// </summary>
		public void AddFloatie(global::Localize.Text text, FloatieMessage.MessageNature nature)
		{
			if (!global::Localize.Text.IsNullOrEmpty(text))
			{
				this.timeLastFloatieShown = Time.time;
				Color floatieColor = this.GetFloatieColor(nature);
				SVGImporter.SVGAsset floatieIcon = this.GetFloatieIcon(nature);
				CombatHUDStatusStackItem item = this.floatieList[this.floatieList.Count - 1];
				// Removing the item before the Insert below moves it from the end to the front
				// instead of listing it twice.
				this.floatieList.Remove(item);
				if (!item.gameObject.activeSelf)
				{
					item.gameObject.SetActive(true);
				}
				// Removal and Suppression text gets a prefix, while the color and icon were
				// already chosen from the nature above.
				if (nature == FloatieMessage.MessageNature.Removal)
				{
					text = new global::Localize.Text("LOST: {0}", new object[]
					{
						text
					});
				}
				else if (nature == FloatieMessage.MessageNature.Suppression)
				{
					text = new global::Localize.Text("SUPPRESSED: {0}", new object[]
					{
						text
					});
				}
				item.ShowIcon(floatieIcon, text, floatieColor);
				item.SetState(ButtonState.Enabled, false);
				this.floatieList.Insert(0, item);
				this.HUD.PlayAudioEvent(AudioEventList_ui.ui_callout_toast);
			}
		}

		/// <summary>
		/// Unlike CombatHUDFloatieAnchor, this method gives component destruction, location
		/// destruction, falls and death the critical hit color; natures without a case get white.
		/// </summary>
		public Color GetFloatieColor(FloatieMessage.MessageNature nature)
		{
			switch (nature)
			{
			default:
				return LazySingletonBehavior<UIManager>.Instance.UIColorRefs.white;
			case FloatieMessage.MessageNature.ArmorDamage:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieArmorDamage.color;
			case FloatieMessage.MessageNature.StructureDamage:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieStructureDamage.color;
			case FloatieMessage.MessageNature.PilotInjury:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatiePilotDamage.color;
			case FloatieMessage.MessageNature.CriticalHit:
			case FloatieMessage.MessageNature.ComponentDestroyed:
			case FloatieMessage.MessageNature.LocationDestroyed:
			case FloatieMessage.MessageNature.Fall:
			case FloatieMessage.MessageNature.Death:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieCriticalHit.color;
			case FloatieMessage.MessageNature.Miss:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieMiss.color;
			case FloatieMessage.MessageNature.Buff:
			case FloatieMessage.MessageNature.Inspiration:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieBuff.color;
			case FloatieMessage.MessageNature.Debuff:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieDebuff.color;
			case FloatieMessage.MessageNature.Neutral:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieNeutral.color;
			case FloatieMessage.MessageNature.Removal:
			case FloatieMessage.MessageNature.Suppression:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieNeutral.color;
			case FloatieMessage.MessageNature.AIDebug:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieAIDebug.color;
			}
		}

		/// <summary>
		/// Natures without a case get FloatieIconNotSet; AIDebug reuses the debuff icon.
		/// </summary>
		public SVGImporter.SVGAsset GetFloatieIcon(FloatieMessage.MessageNature nature)
		{
			switch (nature)
			{
			default:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconNotSet;
			case FloatieMessage.MessageNature.PilotInjury:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconPilotInjury;
			case FloatieMessage.MessageNature.CriticalHit:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconCriticalHit;
			case FloatieMessage.MessageNature.Buff:
			case FloatieMessage.MessageNature.Inspiration:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconBuff;
			case FloatieMessage.MessageNature.Debuff:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconDebuff;
			case FloatieMessage.MessageNature.ComponentDestroyed:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconComponentDestroyed;
			case FloatieMessage.MessageNature.LocationDestroyed:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconLocationDestroyed;
			case FloatieMessage.MessageNature.Fall:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconFall;
			case FloatieMessage.MessageNature.Death:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconDeath;
			case FloatieMessage.MessageNature.Removal:
			case FloatieMessage.MessageNature.Suppression:
			case FloatieMessage.MessageNature.Neutral:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconNeutral;
			case FloatieMessage.MessageNature.AIDebug:
				return LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconDebuff;
			}
		}

		/// <summary>
		/// Vertical gap added between stacked items.
		/// </summary>
		public float listPaddingY = 2f;

		/// <summary>
		/// Passed to each item's Init.
		/// </summary>
		public Vector3 toolTipOffset = new Vector3(0f, 20f, 0f);

		/// <summary>
		/// Ordered newest first; the last entry is the next to be reused.
		/// </summary>
		private List<CombatHUDStatusStackItem> floatieList = new List<CombatHUDStatusStackItem>();

		private Queue<FloatieMessage> msgQueue = new Queue<FloatieMessage>();

		/// <summary>
		/// Time.time when a message was last shown; it sets both the release gap and the slide-in
		/// offset.
		/// </summary>
		private float timeLastFloatieShown;

		/// <summary>
		/// Seconds between releases from msgQueue, and also how long the slide-in lasts.
		/// </summary>
		public float timeBetweenFloaties = 0.25f;
	}
}
