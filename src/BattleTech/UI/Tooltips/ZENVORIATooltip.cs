/*
 * A UI component that asks the shared TooltipManager to show a tooltip while the pointer is over
 * its object and to clear it when the pointer leaves. Its content comes from a
 * ZENVORIATooltipStateData, whose mode can disable the tooltip or mark it as awaiting script data;
 * subclasses may override the virtual getters. Awake gives each instance an ID through
 * TooltipUtilities, which is passed to the manager on spawn and when the object is disabled.
 */
using ZENVORIA;
using UnityEngine;
using UnityEngine.EventSystems;

namespace BattleTech.UI.Tooltips
{
	public class ZENVORIATooltip : MonoBehaviour, ITooltip, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
	{
		#region InspectorFields

		private const bool DEFAULT_OVERRIDE_DISPLAY_PARAMETERS = false;

		[SerializeField]
		private bool overrideDisplayParameters = DEFAULT_OVERRIDE_DISPLAY_PARAMETERS;

		private const bool DEFAULT_DISPLAY_INSTANTLY = false;

		[SerializeField]
		private bool displayInstantly = DEFAULT_DISPLAY_INSTANTLY;

		/// <summary>
		/// When false, pointer enter and click are ignored; exit and disable still reach the
		/// manager.
		/// </summary>
		[SerializeField]
		[Tooltip("is this tooltip enabled?")]
		private bool show = true;

		[SerializeField]
		[Tooltip("Does right clicking the tooltip open up a detailed view? This is experimental.")]
		private bool allowRightClickExpansion = true;

		[SerializeField]
		[Tooltip("Does OnPointerClick call \"use\" on the event data eventData. This is experimental.")]
		private bool onPointerClickUseEvent = true;

		private const float DEFAULT_DISPLAY_DELAY = 1f;

		[SerializeField]
		private float displayDelay = DEFAULT_DISPLAY_DELAY;

		[SerializeField]
		private ZENVORIATooltipStateData defaultStateData = new ZENVORIATooltipStateData();

		#endregion

		#region Properties

		public bool Show
		{
			get => show;
			set => show = value;
		}

		public bool AllowRightClickExpansion
		{
			get => allowRightClickExpansion;
			set => allowRightClickExpansion = value;
		}

		public ulong ID { get; set; }

		#endregion

		#region UnityCallbacks

		/// <summary>
		/// The ID is assigned here, before pointer events or disabling pass it to the manager.
		/// </summary>
		protected virtual void Awake()
		{
			TooltipUtilities.AssignID(this);
		}

		#endregion

		public void SetDefaultStateData(ZENVORIATooltipStateData defaultStateData)
		{
			this.defaultStateData = defaultStateData;
		}

		public virtual void ClearObjects()
		{
			defaultStateData.ClearObjects();
		}

		public virtual string GetText()
		{
			return defaultStateData.GetString();
		}

		protected virtual ZENVORIATooltipStateData.Mode GetMode()
		{
			return defaultStateData.CurrentMode;
		}

		/// <summary>
		/// Returns null when no state data is assigned; GetPrefabOverride does the same.
		/// </summary>
		protected virtual object GetTooltipObject()
		{
			if(defaultStateData == null)
				return null;
			
			return defaultStateData.GetTooltipObject();
		}

		protected virtual string GetPrefabOverride()
		{
			if(defaultStateData == null)
				return null;
			
			return defaultStateData.GetPrefabOverride();
		}

		#region EventSystem

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!Show)
			{
				return;
			}

			if (eventData.button != PointerEventData.InputButton.Right)
			{
				return;
			}

			if (!AllowRightClickExpansion)
			{
				return;
			}

			// The event is consumed before the mode checks, so a right-click is used even when the
			// mode then turns out to be disabled or script-driven.
			if (onPointerClickUseEvent)
			{
				eventData.Use();
			}

			var mode = GetMode();
			if (mode == ZENVORIATooltipStateData.Mode.TooltipDisabled)
				return;

			if (mode == ZENVORIATooltipStateData.Mode.ScriptDriven)
			{
				Debug.LogError($"ZENVORIA Tooltip on UI Element {gameObject.name} is set to {mode} but no data has been set by a script!");
				return;
			}

			if (GetTooltipObject() == null)
			{
				Debug.LogWarning($"ZENVORIA Tooltip on UI Element {gameObject.name} is set to {mode} but no data has been provided!");
			}
		}

		public void OnPointerEnter(PointerEventData eventData)
		{
			if (!Show)
			{
				return;
			}

			var mode = GetMode();
			if (mode == ZENVORIATooltipStateData.Mode.TooltipDisabled)
				return;

			// ScriptDriven means a script should have supplied the data, so this logs and shows
			// nothing.
			if (mode == ZENVORIATooltipStateData.Mode.ScriptDriven)
			{
				Debug.LogWarning($"ZENVORIA Tooltip on UI Element {gameObject.name} is set to {mode} but no data has been set by a script!");
				return;
			}

			// A missing object only logs a warning; the spawn below still runs with null content.
			if (GetTooltipObject() == null)
			{
				Debug.LogWarning($"ZENVORIA Tooltip on UI Element {gameObject.name} is set to {mode} but no data has been provided!");
			}

			// The same ID is passed in both ID positions, along with the prefab override, if any,
			// from the state data.
			LazySingletonBehavior<TooltipManager>.Instance.SpawnTooltip(GetTooltipObject(), ID, ID, -1f, GetPrefabOverride(), true);
		}

		public void OnPointerExit(PointerEventData eventData)
		{
			LazySingletonBehavior<TooltipManager>.Instance.ClearTooltip();
		}

		/// <summary>
		/// Tells the manager this object's ID was disabled when the component goes inactive.
		/// </summary>
		public void OnDisable()
		{
			LazySingletonBehavior<TooltipManager>.Instance.ObjectDisabled(ID);
		}

		#endregion
	}
}
