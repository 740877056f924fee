/*
 * Shows a short stack of status messages that slide into place one at a time, reusing a fixed set
 * of child items. Messages wait in a queue, and Update releases at most one whenever
 * timeBetweenFloaties has passed since the last was shown. AddFloatie recycles the last item in
 * the list, styles it by message nature and moves it to the front. Each frame Update then stacks
 * the active items upward from the front, starting one item height low just after a new message
 * and easing back over the same interval.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech.UI
{
	public class SGTimeFloatyStack : MonoBehaviour
	{
		public void Init()
		{
			// Passing true includes inactive children, so idle items sitting disabled in the
			// hierarchy are still collected for reuse; AddFloatie needs at least one.
			floatieList = new List<CombatHUDStatusStackItem>(GetComponentsInChildren<CombatHUDStatusStackItem>(true));
			for (int i = 0; i < floatieList.Count; i++)
			{
				floatieList[i].Init(null, CombatHUDTooltipHoverElement.ToolTipOrientation.None, toolTipOffset, false);
			}
		}

		private void Update()
		{
			Vector3 position = Vector3.zero;
			float timeSinceLastFloatie = Time.time - timeLastFloatieShown;
			// At most one message is released per frame, and only after the gap: with the default
			// 0.25 seconds no more than four appear per second.
			if (msgQueue.Count > 0 && timeSinceLastFloatie > timeBetweenFloaties)
			{
				FloatieMessage floatieMessage = msgQueue.Dequeue();
				AddFloatie(floatieMessage.text, floatieMessage.nature);
			}
			if (floatieList.Count > 0)
			{
				if (timeSinceLastFloatie < timeBetweenFloaties)
				{
					// Slide-in offset: with the default 0.25 second gap and 0.1 seconds elapsed,
					// the stack starts 0.6 of the front item's height below its rest position and
					// reaches zero as the gap ends.
					position.y -= floatieList[0].rectTransform.sizeDelta.y * (1f - timeSinceLastFloatie / timeBetweenFloaties);
				}
				for (int i = 0; i < floatieList.Count; i++)
				{
					// Stops at the first inactive item, so only the leading run of active entries
					// is positioned; AddFloatie activates each item it moves to the front.
					if (!floatieList[i].gameObject.activeSelf)
					{
						break;
					}
					floatieList[i].rectTransform.localPosition = position;
					position.y += floatieList[i].rectTransform.sizeDelta.y + listPaddingY;
				}
			}
		}

		public void AddFloatieToQueue(Localize.Text text, FloatieMessage.MessageNature nature)
		{
			// Wraps the text in a FloatieMessage with fixed "event" strings for its first two
			// arguments.
			FloatieMessage item = new FloatieMessage("event", "event", text, nature);
			msgQueue.Enqueue(item);
		}

		public void AddFloatieToQueue(FloatieMessage message)
		{
			msgQueue.Enqueue(message);
		}

		public void AddFloatie(Localize.Text text, FloatieMessage.MessageNature nature)
		{
			// Empty text is dropped before the timer is touched, so it neither shows nor delays
			// the next queued message.
			if (Localize.Text.IsNullOrEmpty(text))
			{
				return;
			}
			timeLastFloatieShown = Time.time;
			Color floatieColor = GetFloatieColor(nature);
			SVGImporter.SVGAsset floatieIcon = GetFloatieIcon(nature);
			// The last entry is recycled and reinserted at index 0, rotating the list: with A, B,
			// C, item C is reused and the order becomes C, A, B.
			CombatHUDStatusStackItem combatHUDStatusStackItem = floatieList[floatieList.Count - 1];
			floatieList.Remove(combatHUDStatusStackItem);
			if (!combatHUDStatusStackItem.gameObject.activeSelf)
			{
				combatHUDStatusStackItem.gameObject.SetActive(true);
			}
			// Removal and Suppression wrap the text in a prefixed string; other natures show it as
			// given.
			if (nature == FloatieMessage.MessageNature.Removal)
			{
				text = new Localize.Text("LOST: {0}", new object[]
				{
					text
				});
			}
			else if (nature == FloatieMessage.MessageNature.Suppression)
			{
				text = new Localize.Text("SUPPRESSED: {0}", new object[]
				{
					text
				});
			}
			combatHUDStatusStackItem.ShowIcon(floatieIcon, text, floatieColor);
			combatHUDStatusStackItem.SetState(ButtonState.Enabled, false);
			floatieList.Insert(0, combatHUDStatusStackItem);
		}

		public Color GetFloatieColor(FloatieMessage.MessageNature nature)
		{
			// Colors are read from the UIManager singleton on each call; several natures share one
			// color, and natures not listed fall back to white.
			switch (nature)
			{
			case FloatieMessage.MessageNature.ArmorDamage:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieArmorDamage.color;
			case FloatieMessage.MessageNature.StructureDamage:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieStructureDamage.color;
			case FloatieMessage.MessageNature.PilotInjury:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatiePilotDamage.color;
			case FloatieMessage.MessageNature.CriticalHit:
			case FloatieMessage.MessageNature.ComponentDestroyed:
			case FloatieMessage.MessageNature.LocationDestroyed:
			case FloatieMessage.MessageNature.Fall:
			case FloatieMessage.MessageNature.Death:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieCriticalHit.color;
			case FloatieMessage.MessageNature.Miss:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieMiss.color;
			case FloatieMessage.MessageNature.Buff:
			case FloatieMessage.MessageNature.Inspiration:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieBuff.color;
			case FloatieMessage.MessageNature.Debuff:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieDebuff.color;
			case FloatieMessage.MessageNature.Neutral:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieNeutral.color;
			case FloatieMessage.MessageNature.Removal:
			case FloatieMessage.MessageNature.Suppression:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieNeutral.color;
			case FloatieMessage.MessageNature.AIDebug:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieAIDebug.color;
			default:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UIColorRefs.white;
			}
		}

		public SVGImporter.SVGAsset GetFloatieIcon(FloatieMessage.MessageNature nature)
		{
			// AIDebug reuses the debuff icon and Removal and Suppression the neutral one; unlisted
			// natures get the not-set icon.
			switch (nature)
			{
			case FloatieMessage.MessageNature.Buff:
			case FloatieMessage.MessageNature.Inspiration:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconBuff;
			case FloatieMessage.MessageNature.ComponentDestroyed:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconComponentDestroyed;
			case FloatieMessage.MessageNature.CriticalHit:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconCriticalHit;
			case FloatieMessage.MessageNature.Death:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconDeath;
			case FloatieMessage.MessageNature.Debuff:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconDebuff;
			case FloatieMessage.MessageNature.Fall:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconFall;
			case FloatieMessage.MessageNature.LocationDestroyed:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconLocationDestroyed;
			case FloatieMessage.MessageNature.Neutral:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconNeutral;
			case FloatieMessage.MessageNature.Removal:
			case FloatieMessage.MessageNature.Suppression:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconNeutral;
			case FloatieMessage.MessageNature.PilotInjury:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconPilotInjury;
			case FloatieMessage.MessageNature.AIDebug:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconDebuff;
			default:
				return ZENVORIA.LazySingletonBehavior<UIManager>.Instance.UILookAndColorConstants.FloatieIconNotSet;
			}
		}

		public float listPaddingY = 2f;

		public Vector3 toolTipOffset = new Vector3(0f, 20f, 0f);

		private List<CombatHUDStatusStackItem> floatieList = new List<CombatHUDStatusStackItem>();

		private Queue<FloatieMessage> msgQueue = new Queue<FloatieMessage>();

		/// <summary>
		/// Serves both as the minimum gap between released messages and as the duration of the
		/// slide-in offset in Update.
		/// </summary>
		public float timeBetweenFloaties = 0.25f;

		/// <summary>
		/// Starts at zero, so the first queued message is released once Time.time exceeds
		/// timeBetweenFloaties.
		/// </summary>
		private float timeLastFloatieShown;
	}
}
