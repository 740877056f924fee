/*
 * Serializable keyword tokens for formulas; INVALID is the zero default.
 */
using System;

namespace ZENVORIA.Formulas
{
    [Serializable]
	public enum FormulaSyntax {
		INVALID,
		IF, 
		ELSE,
		ELSEIF,
		FALSE,
		TRUE,
		NONE,
		ZERO,
		ONE
	}	
}
