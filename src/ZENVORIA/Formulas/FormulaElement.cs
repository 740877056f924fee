/*
 * Holds one formula element as a type tag plus an integer value, serializable for Unity.
 * Constructors set the value to zero when only a type or type name is given, and infer CONST when
 * only a value is given.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace ZENVORIA.Formulas
{
	[Serializable]
	public struct FormulaElement
	{
		public FormulaElementType elementType;

		public int val;

		public static FormulaElement BlankElement = new FormulaElement(FormulaElementType.NONE, 0);

		public FormulaElement(FormulaElementType elementType, int val)
		{
			this.elementType = elementType;
			this.val = val;
		}

		public FormulaElement(FormulaElementType elementType)
		{
			this.elementType = elementType;
			val = 0;
		}

		public FormulaElement(int val)
		{
			elementType = FormulaElementType.CONST;
			this.val = val;
		}

		public FormulaElement(string typ)
		{
			elementType = Formula.ElementStrings[typ];
			val = 0;
		}

		public override string ToString()
		{
			// A zero value is left out of the text except for CONST, so CONST with 0 prints as
			// CONST=0, while NONE with 0 prints as NONE.
			if (val != 0 || elementType == FormulaElementType.CONST)
			{
				return elementType.ToString() + "=" + val;
			}
			return elementType.ToString();
		}
	}
}
