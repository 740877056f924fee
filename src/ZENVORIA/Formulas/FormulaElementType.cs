using System;

namespace ZENVORIA.Formulas
{
	/// <summary>
	/// The kinds of element a formula is built from. NONE marks a blank element and is skipped when a
	/// formula is built; REGISTER0..REGISTER9 read the formula's registers ({0}..{9} in formula text).
	/// </summary>
	[Serializable]
	public enum FormulaElementType
	{
		NONE,
		CONST,
		REGISTER0,
		REGISTER1,
		REGISTER2,
		REGISTER3,
		REGISTER4,
		REGISTER5,
		REGISTER6,
		REGISTER7,
		REGISTER8,
		REGISTER9,
		ADD,
		SUBTRACT,
		MULTIPLY,
		DIVIDE,
		MODULO,
		NEGATE,
		EQUAL,
		NOTEQUAL,
		LESS,
		GREATER,
		LESSEQUAL,
		GREATEREQUAL,
		AND,
		OR,
		NOT,
		CONTAINS,
		OPENPAREN,
		CLOSEPAREN,
		IF,
		ELSEIF,
		ELSE
	}
}
