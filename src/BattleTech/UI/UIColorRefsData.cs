/*
 * Holds a set of named UI colors as public string fields and converts them to and from JSON text.
 * The constructor gives every field the same eight-character string. FromJSON passes this instance
 * and the input text to the shared serialization helper, and ToJSON sends the current field values
 * the other way. GenerateJSONTemplate serializes a freshly built instance, so its output depends
 * only on the constructor, not on anything this object has loaded.
 */
using ZENVORIA.Util;

namespace BattleTech.UI
{
	/// <summary>
	/// The public fields are the only state, and all three JSON methods work on them.
	/// </summary>
	public class UIColorRefsData : IJsonTemplated
	{
		/// <summary>
		/// Each color is a plain string, and nothing in this class parses or checks its format.
		/// </summary>
		public string white;

		public string black;

		public string lightGray;

		public string medGray;

		public string darkGray;

		public string gold;

		public string red;

		public string blue;

		public string green;

		public string unavailable;

		public string disabled;

		public string armorUndamaged;

		public string armorDamaged;

		public string structureUndamaged;

		public string structureDamaged;

		public string structureDestroyed;

		public string backFill;

		public string clear;

		public string qualityA;

		public string qualityB;

		public string qualityC;

		public string qualityD;

		public string darkGrayHalf;

		public string darkGrayQuarter;

		public string darkGrayEighth;

		public string whiteHalf;

		public string whiteQuarter;

		public string whiteEighth;

		public string goldHalf;

		public string redHalf;

		public string blueHalf;

		public string greenHalf;

		public string orange;

		public string orangeHalf;

		public string simBackFill;

		public string ballisticColor;

		public string energyColor;

		public string missileColor;

		public string smallColor;

		public string equipmentColor;

		public string heatSinkColor;

		public string upgradeColor;

		public string wolfGray;

		public string popupBackFillDark;

		public string popupBackFillLight;

		public string simPilotRonin;

		public string simPilotCommander;

		public string simPilotBacker;

		public string simPilotStandard;

		public string stockMech;

		public string turnTransitionBackfill;

		/// <summary>
		/// Every field gets a non-null value before any loading. A field added above also needs a
		/// line here, or it starts out null in new instances and in generated templates.
		/// </summary>
		public UIColorRefsData()
		{
			white = "00000000";
			black = "00000000";
			lightGray = "00000000";
			medGray = "00000000";
			darkGray = "00000000";
			gold = "00000000";
			red = "00000000";
			blue = "00000000";
			green = "00000000";
			unavailable = "00000000";
			disabled = "00000000";
			armorUndamaged = "00000000";
			armorDamaged = "00000000";
			structureUndamaged = "00000000";
			structureDamaged = "00000000";
			structureDestroyed = "00000000";
			backFill = "00000000";
			clear = "00000000";
			qualityA = "00000000";
			qualityB = "00000000";
			qualityC = "00000000";
			qualityD = "00000000";
			darkGrayHalf = "00000000";
			darkGrayQuarter = "00000000";
			darkGrayEighth = "00000000";
			whiteHalf = "00000000";
			whiteQuarter = "00000000";
			whiteEighth = "00000000";
			goldHalf = "00000000";
			redHalf = "00000000";
			blueHalf = "00000000";
			greenHalf = "00000000";
			orange = "00000000";
			orangeHalf = "00000000";
			simBackFill = "00000000";
			ballisticColor = "00000000";
			energyColor = "00000000";
			missileColor = "00000000";
			smallColor = "00000000";
			equipmentColor = "00000000";
			heatSinkColor = "00000000";
			upgradeColor = "00000000";
			wolfGray = "00000000";
			popupBackFillDark = "00000000";
			popupBackFillLight = "00000000";
			simPilotRonin = "00000000";
			simPilotCommander = "00000000";
			simPilotBacker = "00000000";
			simPilotStandard = "00000000";
			stockMech = "00000000";
			turnTransitionBackfill = "00000000";
		}

		/// <summary>
		/// Reflects the fields as they are at call time, including anything FromJSON has written.
		/// </summary>
		public string ToJSON()
		{
			return JSONSerializationUtility.ToJSON<UIColorRefsData>(this);
		}

		/// <summary>
		/// Fills this existing object instead of returning a new one, so callers keep the same
		/// reference.
		/// </summary>
		public void FromJSON(string json)
		{
			JSONSerializationUtility.FromJSON<UIColorRefsData>(this, json);
		}

		/// <summary>
		/// Builds a new instance instead of using this one, so earlier FromJSON calls never change
		/// the template.
		/// </summary>
		public string GenerateJSONTemplate()
		{
			return JSONSerializationUtility.ToJSON<UIColorRefsData>(new UIColorRefsData());
		}
	}
}
