/*
 * Describes rich-text styling for tooltip text as eight independent attributes: color, bold,
 * italic, underline, superscript, subscript, size and size offset. Each has a value, a flag
 * telling whether it is present and a three-way Option. GetFormatString turns the present
 * attributes into matching opening and closing tags, and ApplyOtherOnToThis layers one set of
 * options over a copy of another. Setting a nullable property keeps the Option and flag in step,
 * and Reset returns every attribute to INHERIT.
 */
using System;
using System.Text;
using UnityEngine;

namespace BattleTech.UI.Tooltips
{
	[Serializable]
	public class TextTooltipFormatOptions
	{
		// i'd use nullables for these, but those don't render serialized in the editor, so this is the next best thing.
		#region InspectorFields

		[Serializable]
		public enum Option
		{
			/// <summary>
			/// During ApplyOtherOnToThis, INHERIT keeps the base's attribute, SOURCE clears it so
			/// no tag is written, and SET replaces it with this object's value.
			/// </summary>
			INHERIT,
			SOURCE,
			SET
		}

		/// <summary>
		/// The HasValue flag alone decides whether GetFormatString writes the attribute; the stored
		/// value is kept even while the flag is false.
		/// </summary>
		[SerializeField] private bool colorHasValue = false;
		[SerializeField] private Option colorOption = Option.INHERIT;
		[SerializeField] private Color32 color = new Color32();

		[SerializeField] private bool boldHasValue = false;
		[SerializeField] private Option boldOption = Option.INHERIT;
		[SerializeField] private bool bold = false;

		[SerializeField] private bool italicHasValue = false;
		[SerializeField] private Option italicOption = Option.INHERIT;
		[SerializeField] private bool italic = false;

		[SerializeField] private bool underlineHasValue = false;
		[SerializeField] private Option underlineOption = Option.INHERIT;
		[SerializeField] private bool underline = false;

		[SerializeField] private bool superscriptHasValue = false;
		[SerializeField] private Option superscriptOption = Option.INHERIT;
		[SerializeField] private bool superscript = false;

		[SerializeField] private bool subscriptHasValue = false;
		[SerializeField] private Option subscriptOption = Option.INHERIT;
		[SerializeField] private bool subscript = false;

		[SerializeField] private bool sizeHasValue = false;
		[SerializeField] private Option sizeOption = Option.INHERIT;
		[SerializeField] private int size = 0;

		[SerializeField] private bool sizeOffsetHasValue = false;
		[SerializeField] private Option sizeOffsetOption = Option.INHERIT;
		[SerializeField] private int sizeOffset = 0;

		#endregion

		#region PropertiesAndOptions

		/// <summary>
		/// Returns a new object: a copy of other with this object's options layered on top, so
		/// a.ApplyOnTo(b) equals b.ApplyOtherOnToThis(a). Neither input changes.
		/// </summary>
		public TextTooltipFormatOptions ApplyOnTo(TextTooltipFormatOptions other)
		{
			return other.ApplyOtherOnToThis(this);
		}

		/// <summary>
		/// Setting SET marks the attribute present without touching the stored value, so it emits
		/// whatever value was last stored. INHERIT or SOURCE mark it absent. The other Option
		/// properties follow the same rule.
		/// </summary>
		public Option ColorOption
		{
			get => colorOption;
			set
			{
				colorOption = value;
				colorHasValue = (colorOption == Option.SET);
			}
		}

		/// <summary>
		/// Reading gives null when absent. Writing a value marks it SET; writing null marks it
		/// INHERIT and leaves the old stored color in place. Italic, Bold, Underline, Superscript,
		/// Subscript, Size and SizeOffset behave the same way.
		/// </summary>
		public Color32? Color
		{
			get => (colorHasValue) ? color : null;
			set
			{
				colorHasValue = value != null;
				if (colorHasValue)
				{
					colorOption = Option.SET;
					color = (Color32) value;
				}
				else
				{
					colorOption = Option.INHERIT;
				}
			}
		}

		public Option ItalicOption
		{
			get => italicOption;
			set
			{
				italicOption = value;
				italicHasValue = (italicOption == Option.SET);
			}
		}

		public bool? Italic
		{
			get => (italicHasValue) ? italic : null;
			set
			{
				italicHasValue = value != null;
				if (italicHasValue)
				{
					italicOption = Option.SET;
					italic = (bool) value;
				}
				else
				{
					italicOption = Option.INHERIT;
				}
			}
		}

		public Option BoldOption
		{
			get => boldOption;
			set
			{
				boldOption = value;
				boldHasValue = (boldOption == Option.SET);
			}
		}

		public bool? Bold
		{
			get => (boldHasValue) ? bold : null;
			set
			{
				boldHasValue = value != null;
				if (boldHasValue)
				{
					boldOption = Option.SET;
					bold = (bool) value;
				}
				else
				{
					boldOption = Option.INHERIT;
				}
			}
		}

		public Option UnderlineOption
		{
			get => underlineOption;
			set
			{
				underlineOption = value;
				underlineHasValue = (underlineOption == Option.SET);
			}
		}

		public bool? Underline
		{
			get => (underlineHasValue) ? underline : null;
			set
			{
				underlineHasValue = value != null;
				if (underlineHasValue)
				{
					underlineOption = Option.SET;
					underline = (bool) value;
				}
				else
				{
					underlineOption = Option.INHERIT;
				}
			}
		}


		public Option SuperscriptOption
		{
			get => superscriptOption;
			set
			{
				superscriptOption = value;
				superscriptHasValue = (superscriptOption == Option.SET);
			}
		}

		public bool? Superscript
		{
			get => (superscriptHasValue) ? superscript : null;
			set
			{
				superscriptHasValue = value != null;
				if (superscriptHasValue)
				{
					superscriptOption = Option.SET;
					superscript = (bool) value;
				}
				else
				{
					superscriptOption = Option.INHERIT;
				}
			}
		}


		public Option SubscriptOption
		{
			get => subscriptOption;
			set
			{
				subscriptOption = value;
				subscriptHasValue = (subscriptOption == Option.SET);
			}
		}

		public bool? Subscript
		{
			get => (subscriptHasValue) ? subscript : null;
			set
			{
				subscriptHasValue = value != null;
				if (subscriptHasValue)
				{
					subscriptOption = Option.SET;
					subscript = (bool) value;
				}
				else
				{
					subscriptOption = Option.INHERIT;
				}
			}
		}

		public Option SizeOption
		{
			get => sizeOption;
			set
			{
				sizeOption = value;
				sizeHasValue = (sizeOption == Option.SET);
			}
		}

		public int? Size
		{
			get => (sizeHasValue) ? size : null;
			set
			{
				sizeHasValue = value != null;
				if (sizeHasValue)
				{
					sizeOption = Option.SET;
					size = (int) value;
				}
				else
				{
					sizeOption = Option.INHERIT;
				}
			}
		}

		public Option SizeOffsetOption
		{
			get => sizeOffsetOption;
			set
			{
				sizeOffsetOption = value;
				sizeOffsetHasValue = (sizeOffsetOption == Option.SET);
			}
		}

		public int? SizeOffset
		{
			get => (sizeOffsetHasValue) ? sizeOffset : null;
			set
			{
				sizeOffsetHasValue = value != null;
				if (sizeOffsetHasValue)
				{
					sizeOffsetOption = Option.SET;
					sizeOffset = (int) value;
				}
				else
				{
					sizeOffsetOption = Option.INHERIT;
				}
			}
		}

		#endregion

		#region FormatOpen/FormatClose

		private void ColorOpen()
		{
			if (!colorHasValue)
			{
				return;
			}

			// The color is written as hex text that Utilities.ColorToHexWithAlpha produces from
			// the stored value.
			formatBuilder.Append(string.Format("<color=#{0}>", Utilities.ColorToHexWithAlpha(Color.Value)));
		}

		private void ColorClose()
		{
			if (!colorHasValue)
			{
				return;
			}

			formatBuilder.Append("</color>");
		}

		/// <summary>
		/// Only the flag is checked, so a present attribute whose stored value is false still
		/// writes &lt;b&gt;. Italic, underline, superscript and subscript act the same.
		/// </summary>
		private void BoldOpen()
		{
			if (!boldHasValue)
			{
				return;
			}

			formatBuilder.Append("<b>");
		}

		private void BoldClose()
		{
			if (!boldHasValue)
			{
				return;
			}

			formatBuilder.Append("</b>");
		}

		private void ItalicOpen()
		{
			if (!italicHasValue)
			{
				return;
			}

			formatBuilder.Append("<i>");
		}

		private void ItalicClose()
		{
			if (!italicHasValue)
			{
				return;
			}

			formatBuilder.Append("</i>");
		}

		private void UnderlineOpen()
		{
			if (!underlineHasValue)
			{
				return;
			}

			formatBuilder.Append("<u>");
		}

		private void UnderlineClose()
		{
			if (!underlineHasValue)
			{
				return;
			}

			formatBuilder.Append("</u>");
		}

		private void SuperscriptOpen()
		{
			if (!superscriptHasValue)
			{
				return;
			}

			formatBuilder.Append("<sup>");
		}

		private void SuperscriptClose()
		{
			if (!superscriptHasValue)
			{
				return;
			}

			formatBuilder.Append("</sup>");
		}

		private void SubscriptOpen()
		{
			if (!subscriptHasValue)
			{
				return;
			}

			formatBuilder.Append("<sub>");
		}

		private void SubscriptClose()
		{
			if (!subscriptHasValue)
			{
				return;
			}

			formatBuilder.Append("</sub>");
		}

		/// <summary>
		/// Writes an absolute size, so Size 14 gives &lt;size=14&gt;. When SizeOffset is also
		/// present, a second &lt;size=+n&gt; tag (e.g. &lt;size=+2&gt;) nests inside it, and each
		/// gets its own &lt;/size&gt;.
		/// </summary>
		private void SizeOpen()
		{
			if (!sizeHasValue)
			{
				return;
			}

			formatBuilder.Append(string.Format("<size={0}>", Size));
		}

		private void SizeClose()
		{
			if (!sizeHasValue)
			{
				return;
			}

			formatBuilder.Append("</size>");
		}

		private void SizeOffsetOpen()
		{
			if (!sizeOffsetHasValue)
			{
				return;
			}

			formatBuilder.Append(string.Format("<size=+{0}>", SizeOffset));
		}

		private void SizeOffsetClose()
		{
			if (!sizeOffsetHasValue)
			{
				return;
			}

			formatBuilder.Append("</size>");
		}

		#endregion

		/// <summary>
		/// Scratch buffer reused by GetFormatString, which empties it before and after use. Each
		/// instance, copies included, gets its own.
		/// </summary>
		private StringBuilder formatBuilder = new StringBuilder();

		public TextTooltipFormatOptions()
		{
		}

		/// <summary>
		/// Copies every attribute's flag, option and value but not the builder, so the copy can be
		/// changed without affecting other.
		/// </summary>
		public TextTooltipFormatOptions(TextTooltipFormatOptions other)
		{
			colorHasValue = other.colorHasValue;
			colorOption = other.colorOption;
			color = other.color;

			boldHasValue = other.boldHasValue;
			boldOption = other.boldOption;
			bold = other.bold;

			italicHasValue = other.italicHasValue;
			italicOption = other.italicOption;
			italic = other.italic;

			underlineHasValue = other.underlineHasValue;
			underlineOption = other.underlineOption;
			underline = other.underline;

			superscriptHasValue = other.superscriptHasValue;
			superscriptOption = other.superscriptOption;
			superscript = other.superscript;

			subscriptHasValue = other.subscriptHasValue;
			subscriptOption = other.subscriptOption;
			subscript = other.subscript;

			sizeHasValue = other.sizeHasValue;
			sizeOption = other.sizeOption;
			size = other.size;

			sizeOffsetHasValue = other.sizeOffsetHasValue;
			sizeOffsetOption = other.sizeOffsetOption;
			sizeOffset = other.sizeOffset;
		}

		/// <summary>
		/// Unset attributes write nothing, so with nothing set both strings are empty. Closing tags
		/// come in the reverse order of opening ones, e.g. bold and italic give "&lt;b&gt;&lt;i&gt;"
		/// and "&lt;/i&gt;&lt;/b&gt;".
		/// </summary>
		public void GetFormatString(ref string openFormat, ref string closeFormat)
		{
			// Clearing first drops any leftovers in the builder; the open and close strings are
			// built in two passes over the same buffer.
			formatBuilder.Length = 0;

			ColorOpen();
			BoldOpen();
			ItalicOpen();
			UnderlineOpen();
			SuperscriptOpen();
			SubscriptOpen();
			SizeOpen();
			SizeOffsetOpen();

			openFormat = formatBuilder.ToString();
			formatBuilder.Length = 0;

			SizeOffsetClose();
			SizeClose();
			SubscriptClose();
			SuperscriptClose();
			UnderlineClose();
			ItalicClose();
			BoldClose();
			ColorClose();

			closeFormat = formatBuilder.ToString();
			// Leaving the builder empty keeps no formatting text held between calls.
			formatBuilder.Length = 0;
		}

		/// <summary>
		/// Each null assignment goes through the property setter, so every attribute ends INHERIT
		/// and absent while its stored value is left as it was.
		/// </summary>
		public void Reset()
		{
			Color = null;
			Bold = null;
			Italic = null;
			Underline = null;
			Superscript = null;
			Subscript = null;
			Size = null;
			SizeOffset = null;
		}

		public TextTooltipFormatOptions ApplyOtherOnToThis(TextTooltipFormatOptions other)
		{
			// The copy starts with all of this object's settings; only attributes that other marks
			// SOURCE or SET change, and INHERIT ones pass through. Example: this has bold SET true
			// and color SET; other has color SOURCE and italic SET true, so the result writes
			// <b><i> with no color tag.
			var newOptions = new TextTooltipFormatOptions(this); // initialized to copy of current
			// change to other's options
			if (other.colorOption == Option.SOURCE)
			{
				// Only the flag is cleared; the copied Option and value are left unchanged.
				newOptions.colorHasValue = false; // inherit from source
			}
			else if (other.colorOption == Option.SET)
			{
				// Goes through the setter, so the copy becomes SET with other's color; the same
				// holds for each SET branch below.
				newOptions.Color = other.Color;
			}

			if (other.boldOption == Option.SOURCE)
			{
				newOptions.boldHasValue = false; // inherit from source
			}
			else if (other.boldOption == Option.SET)
			{
				newOptions.Bold = other.Bold;
			}

			if (other.italicOption == Option.SOURCE)
			{
				newOptions.italicHasValue = false; // inherit from source
			}
			else if (other.italicOption == Option.SET)
			{
				newOptions.Italic = other.Italic;
			}

			if (other.underlineOption == Option.SOURCE)
			{
				newOptions.underlineHasValue = false; // inherit from source
			}
			else if (other.underlineOption == Option.SET)
			{
				newOptions.Underline = other.Underline;
			}

			if (other.superscriptOption == Option.SOURCE)
			{
				newOptions.superscriptHasValue = false; // inherit from source
			}
			else if (other.superscriptOption == Option.SET)
			{
				newOptions.Superscript = other.Superscript;
			}

			if (other.subscriptOption == Option.SOURCE)
			{
				newOptions.subscriptHasValue = false; // inherit from source
			}
			else if (other.subscriptOption == Option.SET)
			{
				newOptions.Subscript = other.Subscript;
			}

			if (other.sizeOption == Option.SOURCE)
			{
				newOptions.sizeHasValue = false; // inherit from source
			}
			else if (other.sizeOption == Option.SET)
			{
				newOptions.Size = other.Size;
			}

			if (other.sizeOffsetOption == Option.SOURCE)
			{
				newOptions.sizeOffsetHasValue = false; // inherit from source
			}
			else if (other.sizeOffsetOption == Option.SET)
			{
				newOptions.SizeOffset = other.SizeOffset;
			}

			return newOptions;
		}
	}
}
