/*
 * Combat HUD button that opens the command tray. Pointer events set hover, press and invoked flags
 * through properties whose setters call RefreshVisuals. A left-button release invokes the tray
 * when commander abilities are available. Init stores the HUD and game state, copies the hot keys
 * and subscribes to tray and actor-selection messages, and OnCombatGameDestroyed removes those
 * subscriptions.
 */
using BattleTech.UI.TMProWrapper;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BattleTech.UI
{
	public class CombatHUDCommandButton : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IUIRefreshable
	{
		public SVGImporter.SVGImage background;
		public SVGImporter.SVGImage border;

		public Image icon;

		public SVGImporter.SVGImage selectedOutline;

		public LocalizableText textField;

		public Color outlineColorUnselected;

		public Color outlineColorSelected;

		private bool isHovered;

		private bool isInvoked;

		private bool isClicking;

		/// <summary>
		/// Init appends to this list instead of replacing it, so a second Init keeps the keys from
		/// the first as well.
		/// </summary>
		private List<KeyCode> hotKeys = new List<KeyCode>();

		private CombatHUD HUD { get; set; }

		private CombatGameState Combat { get; set; }

		/// <summary>
		/// The outline color follows whether the command tray is open, not hover or press.
		/// </summary>
		private Color SelectionColor
		{
			get
			{
				return this.isInvoked ? this.outlineColorSelected : this.outlineColorUnselected;
			}
		}

		/// <summary>
		/// Read from the selection handler on each pointer event, so press and release are each
		/// gated on availability at that moment.
		/// </summary>
		private bool AreCommanderAbilitiesAvailable
		{
			get
			{
				return this.HUD.SelectionHandler.AreCommanderAbilitiesAvailable;
			}
		}

		/// <summary>
		/// Each of the three state setters refreshes visuals, so changing several flags in a row
		/// refreshes once per change.
		/// </summary>
		private bool IsHovered
		{
			get
			{
				return this.isHovered;
			}
			set
			{
				this.isHovered = value;
				this.RefreshVisuals();
			}
		}

		private bool IsInvoked
		{
			get
			{
				return this.isInvoked;
			}
			set
			{
				this.isInvoked = value;
				this.RefreshVisuals();
			}
		}

		private bool IsClicking
		{
			get
			{
				return this.isClicking;
			}
			set
			{
				this.isClicking = value;
				this.RefreshVisuals();
			}
		}

		private CombatHUDTooltipHoverElement ToolTipHover { get; set; }

		public void Init(CombatHUD HUD, CombatGameState Combat, List<KeyCode> hotKeys)
		{
			this.HUD = HUD;
			this.Combat = Combat;
			this.hotKeys.AddRange(hotKeys);
			// Three message types (turn actor activation, actor selected and actor deselected)
			// share OnTurnActorActivate, which only refreshes visuals.
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.CommandTrayInvoked, new ReceiveMessageCenterMessage(this.OnCommandTrayInvoked));
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.CommandTrayDismissed, new ReceiveMessageCenterMessage(this.OnCommandTrayDismissed));
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnTurnActorActivate, new ReceiveMessageCenterMessage(this.OnTurnActorActivate));
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorSelectedMessage, new ReceiveMessageCenterMessage(this.OnTurnActorActivate));
			this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.ActorDeselectedMessage, new ReceiveMessageCenterMessage(this.OnTurnActorActivate));
			// The tooltip element is optional; without one the button works with no tooltip.
			this.ToolTipHover = base.GetComponent<CombatHUDTooltipHoverElement>();
			if (this.ToolTipHover != null)
			{
				this.ToolTipHover.Init(HUD);
			}
		}

		public void OnCombatGameDestroyed()
		{
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.KeyPressedMessage, new ReceiveMessageCenterMessage(this.OnKeyPressed));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.CommandTrayInvoked, new ReceiveMessageCenterMessage(this.OnCommandTrayInvoked));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.CommandTrayDismissed, new ReceiveMessageCenterMessage(this.OnCommandTrayDismissed));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnTurnActorActivate, new ReceiveMessageCenterMessage(this.OnTurnActorActivate));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorSelectedMessage, new ReceiveMessageCenterMessage(this.OnTurnActorActivate));
			this.Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.ActorDeselectedMessage, new ReceiveMessageCenterMessage(this.OnTurnActorActivate));
		}

		private void Update()
		{
		}

		public void OnKeyPressed(MessageCenterMessage message)
		{
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			this.IsHovered = true;
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			this.IsHovered = false;
		}

		/// <summary>
		/// A press only marks the button as clicking. The tray opens on release in OnPointerUp, and
		/// non-left buttons are ignored on both.
		/// </summary>
		public void OnPointerDown(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && this.AreCommanderAbilitiesAvailable)
			{
				this.IsClicking = true;
			}
		}

		public void OnClicked()
		{
			this.HUD.SelectionHandler.TryInvokeCommandTray();
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			if (eventData.button == PointerEventData.InputButton.Left && this.AreCommanderAbilitiesAvailable)
			{
				this.OnClicked();
				this.IsClicking = false;
			}
		}

		/// <summary>
		/// Driven by message-center messages, so IsInvoked follows every tray invoke or dismiss
		/// message, whoever posts it.
		/// </summary>
		private void OnCommandTrayInvoked(MessageCenterMessage message)
		{
			this.IsInvoked = true;
		}

		private void OnCommandTrayDismissed(MessageCenterMessage message)
		{
			this.IsInvoked = false;
		}

		private void OnTurnActorActivate(MessageCenterMessage message)
		{
			this.RefreshVisuals();
		}

		public void RefreshVisuals()
		{
		}

		/// <summary>
		/// Sets four colors at once; the text field takes the tooltipColor argument.
		/// </summary>
		private void setColors(Color backgroundColor, Color outlineColor, Color iconColor, Color tooltipColor)
		{
			this.background.color = backgroundColor;
			this.selectedOutline.color = outlineColor;
			this.icon.color = iconColor;
			this.textField.color = tooltipColor;
		}

		/// <summary>
		/// IUIRefreshable entry point, so a UI color change redraws through RefreshVisuals.
		/// </summary>
		public void RefreshUIColors()
		{
			this.RefreshVisuals();
		}
	}
}
