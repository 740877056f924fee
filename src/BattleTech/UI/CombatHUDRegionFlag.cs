/*
 * Shows a floating flag for a map region: its label, objective markers, and child elements colored
 * with the region color, placed over the region and scaled by camera distance. Init must be given
 * the region and HUD before anything else. It collects the colorizable children, sets the tween
 * states, subscribes to objective hover and region update messages, and fills in the text. Refresh
 * is the recurring entry point: it decides whether the flag is visible, then updates the text and
 * the screen position. A hovered objective held by this flag sets IsObjectiveHighlighted, which
 * keeps the flag visible even when Refresh is passed false. OnCombatGameDestroyed undoes the
 * subscriptions.
 */
using System;
using System.Collections.Generic;
using BattleTech;
using BattleTech.UI.TMProWrapper;
using ZENVORIA;
using UnityEngine;
using UnityEngine.UI;

namespace BattleTech.UI;

[UIModule.PrefabNameAttr("uixPrfIndc_COM_regionFloatingFlag")]
public class CombatHUDRegionFlag : UIModule
{
    [SerializeField]
    public CombatHUDObjectiveDisplay ObjectiveDisplay;

    /// <summary>
    /// Added to the region's ground position before it is projected to the screen, which lifts the
    /// flag 15 units above the ground.
    /// </summary>
    public Vector3 WorldOffset = new Vector3(0f, 15f, 0f);

    /// <summary>
    /// Beyond this camera distance the flag stays at MinScale.
    /// </summary>
    public float MaxDistance = 400f;

    public float MinScale = 0.8f;

    /// <summary>
    /// Closer than this the flag stays at MaxScale; between MinDistance and MaxDistance the scale
    /// is interpolated.
    /// </summary>
    public float MinDistance = 35f;

    public float MaxScale = 1.2f;

    /// <summary>
    /// Extra factor applied to the representation's offset, only when ScaleRepPositionWithZoom is
    /// set.
    /// </summary>
    public float ScaleRepMultiplier = 1.25f;

    [SerializeField]
    private LocalizableText NameText;

    [SerializeField]
    private LocalizableText SecondaryText;

    public ZENVORIAButton MainTween;

    public bool ScaleRepPositionWithZoom;

    public List<CombatHUDColorizedElementHolder> friendOrFoeElements { get; private set; }

    public CombatHUD HUD { get; private set; }

    public RegionGameLogic myRegion { get; private set; }

    /// <summary>
    /// Base local position of the representation; UpdateScreenPosition multiplies it by the current
    /// scale.
    /// </summary>
    private Vector3 repPositionOriginal { get; set; }

    public bool IsObjectiveHighlighted { get; private set; }

    /// <summary>
    /// base.Init runs first. HUD must be assigned before SubscribeMessages, which does nothing
    /// while HUD or its Combat is null. Objective tweens start as Unavailable and the highlight
    /// starts cleared.
    /// </summary>
    public void Init(RegionGameLogic region, CombatHUD theHUD)
    {
        base.Init();
        myRegion = region;
        HUD = theHUD;
        friendOrFoeElements = new List<CombatHUDColorizedElementHolder>();
        // Inactive children are included so that elements hidden now still carry the region color
        // when shown later.
        GetComponentsInChildren(includeInactive: true, friendOrFoeElements);
        if (ObjectiveDisplay != null)
        {
            ObjectiveDisplay.Init();
            ObjectiveDisplay.ObjectiveTweens.SetState(ButtonState.Unavailable, false);
        }
        MainTween.SetState(ButtonState.Enabled, false);
        SubscribeMessages(subscribe: true);
        RefreshInfo(VisibilityLevel.LOSFull);
        IsObjectiveHighlighted = false;
    }

    protected override void LateUpdate()
	{
		base.LateUpdate();
	}

	public void Refresh(bool visible)
	{
        // Shown only when the region exists, its config is visible and its label is non-empty, and
        // either the caller asks for it or one of its objectives is hovered.
        if ((myRegion != null) && myRegion.IsRegionConfigVisible && !string.IsNullOrEmpty(myRegion.GetRegionLabel()) && 
            (visible || IsObjectiveHighlighted))
        {
            Visible = true;
            // Text and position are recomputed only while the flag is visible; a hidden flag keeps
            // its last placement.
            RefreshInfo(VisibilityLevel.LOSFull);
            UpdateScreenPosition();
        }
        else
        {
            Visible = false;
        }
    }

    /// <summary>
    /// Clears the secondary line and colors every collected element with the region's current
    /// color.
    /// </summary>
    protected void RefreshInfo(VisibilityLevel visLevel)
    {
        if (myRegion == null)
        {
            return;
        }

        NameText.SetText(myRegion.GetRegionLabel(), Array.Empty<object>());
        SecondaryText.SetText("", Array.Empty<object>());
        if (friendOrFoeElements != null)
        {
            Color regionColor = myRegion.GetRegionColor();
            for (int i = 0; i < friendOrFoeElements.Count; i++)
            {
                friendOrFoeElements[i].Colorize(regionColor);
            }
        }
    }

	public void OnCombatGameDestroyed()
	{
		SubscribeMessages(subscribe: false);
	}

	/// <summary>
	/// A single method serves both Init and teardown; the flag decides whether the three handlers
	/// are added or removed.
	/// </summary>
	protected void SubscribeMessages(bool subscribe)
    {
        if ((HUD != null) && (HUD.Combat != null))
        {
            HUD.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ObjectiveHoveredMessage, OnObjectiveHovered, subscribe);
            HUD.Combat.MessageCenter.Subscribe(MessageCenterMessageType.ObjectiveUnHoveredMessage, OnObjectiveUnHovered, subscribe);
            HUD.Combat.MessageCenter.Subscribe(MessageCenterMessageType.OnRegionUpdated, OnRegionUpdated, subscribe);
        }
    }

    private void OnRegionUpdated(MessageCenterMessage message)
    {
        RegionUpdated regionUpdated = message as RegionUpdated;
        // Reacts only to updates for this flag's own region, matched by encounter object guid.
        if ((myRegion != null) && (regionUpdated.actingObjectGuid == myRegion.encounterObjectGuid))
        {
            RefreshInfo(VisibilityLevel.LOSFull);
        }
    }

	private void OnObjectiveHovered(MessageCenterMessage message)
	{
		// Only hovers of an objective this display contains change the highlight, so hovering
		// objectives elsewhere does not reveal the flag.
		if (ObjectiveDisplay != null && ObjectiveDisplay.ContainsAnyObjectives)
		{
			ObjectiveHoveredMessage objectiveHoveredMessage = message as ObjectiveHoveredMessage;
			if (ObjectiveDisplay.Contains(objectiveHoveredMessage.affectedObjectGuid))
			{
				IsObjectiveHighlighted = true;
				ObjectiveDisplay.IsHovered = true;
			}
		}
	}

	private void OnObjectiveUnHovered(MessageCenterMessage message)
	{
		if (ObjectiveDisplay != null && ObjectiveDisplay.ContainsAnyObjectives)
		{
			ObjectiveUnHoveredMessage objectiveUnHoveredMessage = message as ObjectiveUnHoveredMessage;
			if (ObjectiveDisplay.Contains(objectiveUnHoveredMessage.affectedObjectGuid))
			{
				IsObjectiveHighlighted = false;
				ObjectiveDisplay.IsHovered = false;
			}
		}
	}

	protected Vector3 GetWorldPos()
	{
		Vector3 result = new Vector3(0f, 0f, 0f);
		if (myRegion == null)
		{
			return result;
		}
		result = myRegion.GetGroundPosition();
		return result;
	}

	/// <summary>
	/// Scale follows the distance from the camera to the ground point, without the offset. With the
	/// defaults, a distance of 217.5 gives t = (217.5−35)/(400−35) = 0.5 and a scale of Lerp(1.2,
	/// 0.8, 0.5) = 1.0. Under 35 the scale is 1.2 and over 400 it is 0.8. When
	/// ScaleRepPositionWithZoom is set, the representation's offset becomes repPositionOriginal ×
	/// scale × 1.25.
	/// </summary>
	private void UpdateScreenPosition()
	{
		// Without a camera, the flag keeps its previous position and scale.
		if (CameraControl.Instance == null)
		{
			return;
		}
		Vector3 worldPos = GetWorldPos();
		base.transform.position = HUD.GetInWorldScreenPos(worldPos + WorldOffset);
		float cameraDistance = Vector3.Distance(CameraControl.Instance.transform.position, worldPos);
		if (cameraDistance > MaxDistance)
		{
			base.transform.localScale = Vector3.one * MinScale;
			if (ScaleRepPositionWithZoom)
			{
				representation.transform.localPosition = repPositionOriginal * MinScale * ScaleRepMultiplier;
			}
		}
		else if (cameraDistance > MinDistance)
		{
			float t = (cameraDistance - MinDistance) / (MaxDistance - MinDistance);
			float scale = Mathf.Lerp(MaxScale, MinScale, t);
			base.transform.localScale = Vector3.one * scale;
			if (ScaleRepPositionWithZoom)
			{
				representation.transform.localPosition = repPositionOriginal * scale * ScaleRepMultiplier;
			}
		}
		else
		{
			base.transform.localScale = Vector3.one * MaxScale;
			if (ScaleRepPositionWithZoom)
			{
				representation.transform.localPosition = repPositionOriginal * MaxScale * ScaleRepMultiplier;
			}
		}
	}
}
