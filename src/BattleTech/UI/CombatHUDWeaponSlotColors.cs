/*
 * Holds the colors and vector images that a combat HUD weapon slot uses for each of its visual
 * states: pressed, highlighted, selected, shot quality, available, unavailable, out of ammo and
 * disabled. Most states have a background, text and toggle color reference. Each read-only Color
 * property returns the current color of its matching UIColorRef field. The component computes
 * nothing of its own, and the four quality thresholds are plain numbers kept here for callers to
 * compare against.
 */
using SVGImporter;
using UnityEngine;

namespace BattleTech.UI
{
	/// <summary>
	/// Nothing is cached: each property reads its field's color again on every call, so a change to
	/// a referenced color shows up on the next read.
	/// </summary>
	public class CombatHUDWeaponSlotColors : MonoBehaviour
	{
		public Color PressedBGColor
		{
			get
			{
				return this.PressedBG.color;
			}
		}

		public Color PressedTextColor
		{
			get
			{
				return this.PressedText.color;
			}
		}

		public Color PressedToggleColor
		{
			get
			{
				return this.PressedToggle.color;
			}
		}

		public Color HighlightedBGColor
		{
			get
			{
				return this.HighlightedBG.color;
			}
		}

		public Color HighlightedTextColor
		{
			get
			{
				return this.HighlightedText.color;
			}
		}

		public Color HighlightedToggleColor
		{
			get
			{
				return this.HighlightedToggle.color;
			}
		}

		public Color SelectedBGColor
		{
			get
			{
				return this.SelectedBG.color;
			}
		}

		public Color SelectedTextColor
		{
			get
			{
				return this.SelectedText.color;
			}
		}

		public Color SelectedToggleColor
		{
			get
			{
				return this.SelectedToggle.color;
			}
		}

		/// <summary>
		/// The four quality colors line up by letter with the four quality thresholds below. This
		/// class never chooses among them itself.
		/// </summary>
		public Color qualityColorA
		{
			get
			{
				return this.qualityA.color;
			}
		}

		public Color qualityColorB
		{
			get
			{
				return this.qualityB.color;
			}
		}

		public Color qualityColorC
		{
			get
			{
				return this.qualityC.color;
			}
		}

		public Color qualityColorD
		{
			get
			{
				return this.qualityD.color;
			}
		}

		public Color AvailableBGColor
		{
			get
			{
				return this.AvailableBG.color;
			}
		}

		public Color AvailableTextColor
		{
			get
			{
				return this.AvailableText.color;
			}
		}

		public Color AvailableToggleColor
		{
			get
			{
				return this.AvailableToggle.color;
			}
		}

		public Color UnavailableSelBGColor
		{
			get
			{
				return this.UnavailableSelBG.color;
			}
		}

		public Color UnavailableSelTextColor
		{
			get
			{
				return this.UnavailableSelText.color;
			}
		}

		public Color UnavailableSelToggleColor
		{
			get
			{
				return this.UnavailableSelToggle.color;
			}
		}

		public Color UnavailableBGColor
		{
			get
			{
				return this.UnavailableBG.color;
			}
		}

		public Color UnavailableTextColor
		{
			get
			{
				return this.UnavailableText.color;
			}
		}

		public Color UnavailableToggleColor
		{
			get
			{
				return this.UnavailableToggle.color;
			}
		}

		public Color OutOfAmmoBGColor
		{
			get
			{
				return this.OutOfAmmoBG.color;
			}
		}

		public Color OutOfAmmoTextColor
		{
			get
			{
				return this.OutOfAmmoText.color;
			}
		}

		/// <summary>
		/// The out-of-ammo state is the only one with a fourth color, kept apart from the main text
		/// color, alongside its background, text and toggle colors.
		/// </summary>
		public Color OutOfAmmoTextAmmoColor
		{
			get
			{
				return this.OutOfAmmoTextAmmo.color;
			}
		}

		public Color OutOfAmmoToggleColor
		{
			get
			{
				return this.OutOfAmmoToggle.color;
			}
		}

		public Color DisabledBGColor
		{
			get
			{
				return this.DisabledBG.color;
			}
		}

		public Color DisabledTextColor
		{
			get
			{
				return this.DisabledText.color;
			}
		}

		public Color DisabledToggleColor
		{
			get
			{
				return this.DisabledToggle.color;
			}
		}

		/// <summary>
		/// These two images give the hex toggle its unchecked and checked look when no
		/// state-specific image is used.
		/// </summary>
		[Header("--- Default ToggleButton SVGS ---")]
		[SerializeField]
		public SVGAsset DefaultUncheckedHexImage;

		[SerializeField]
		public SVGAsset DefaultCheckedHexImage;

		[Header("--- Pressed ---")]
		[SerializeField]
		public UIColorRef PressedBG;

		[SerializeField]
		public UIColorRef PressedText;

		[SerializeField]
		public UIColorRef PressedToggle;

		[Header("--- Highlighted (hover or T) ---")]
		[SerializeField]
		public UIColorRef HighlightedBG;

		[SerializeField]
		public UIColorRef HighlightedText;

		[SerializeField]
		public UIColorRef HighlightedToggle;

		[Header("--- Selected (hit% is available, and weapon is enabled) ---")]
		[SerializeField]
		public UIColorRef SelectedBG;

		[SerializeField]
		public UIColorRef SelectedText;

		[SerializeField]
		public UIColorRef SelectedToggle;

		[Header("--- Selected shot quality (hit% is available, weapon is enabled, quality indicators) ---")]
		[SerializeField]
		public UIColorRef qualityA;

		[SerializeField]
		public UIColorRef qualityB;

		[SerializeField]
		public UIColorRef qualityC;

		[SerializeField]
		public UIColorRef qualityD;

		/// <summary>
		/// The default thresholds fall from 0.75 to 0.55 to 0.4. Values saved in a scene or prefab
		/// replace these initializers when the component loads.
		/// </summary>
		[SerializeField]
		public float qualityThresholdA = 0.75f;

		[SerializeField]
		public float qualityThresholdB = 0.55f;

		[SerializeField]
		public float qualityThresholdC = 0.4f;

		/// <summary>
		/// This threshold has no initializer, so it starts at 0 unless the inspector sets another
		/// value.
		/// </summary>
		[SerializeField]
		public float qualityThresholdD;

		[Header("--- Available (hit% is available, weapon is not enabled) ---")]
		[SerializeField]
		public UIColorRef AvailableBG;

		[SerializeField]
		public UIColorRef AvailableText;

		[SerializeField]
		public UIColorRef AvailableToggle;

		[Header("--- UnavailableSelected (hit% = --, no attack available, but IS enabled) ---")]
		[SerializeField]
		public UIColorRef UnavailableSelBG;

		[SerializeField]
		public UIColorRef UnavailableSelText;

		[SerializeField]
		public UIColorRef UnavailableSelToggle;

		[Header("--- UnavailableUnselected (hit% = --, no attack available, is NOT enabled) ---")]
		[SerializeField]
		public UIColorRef UnavailableBG;

		[SerializeField]
		public UIColorRef UnavailableText;

		[SerializeField]
		public UIColorRef UnavailableToggle;

		[Header("--- Out Of Ammo ---")]
		[SerializeField]
		public UIColorRef OutOfAmmoBG;

		[SerializeField]
		public UIColorRef OutOfAmmoText;

		[SerializeField]
		public UIColorRef OutOfAmmoTextAmmo;

		[SerializeField]
		public UIColorRef OutOfAmmoToggle;

		/// <summary>
		/// This image lets an out-of-ammo slot change its pip graphic as well as its colors.
		/// </summary>
		[SerializeField]
		public SVGAsset OutOfAmmoPipImage;

		[Header("--- Disabled ---")]
		[SerializeField]
		public UIColorRef DisabledBG;

		[SerializeField]
		public UIColorRef DisabledText;

		[SerializeField]
		public UIColorRef DisabledToggle;

		/// <summary>
		/// The disabled state carries its own pip image, in the same way as the out-of-ammo state.
		/// </summary>
		[SerializeField]
		public SVGAsset DisabledPipImage;

		/// <summary>
		/// The array starts with three null entries. The length of 3 is only the starting size,
		/// because a serialized array saved from the inspector replaces it with its own length and
		/// contents.
		/// </summary>
		[Header("--- MultiFire ---")]
		[SerializeField]
		public SVGAsset[] MultiFireImages = new SVGAsset[3];
	}
}
