/*
 * Turns formula text into a Formula. PadString spaces a raw string so that each token stands
 * alone, ElementsFromString splits it on single spaces and maps each uppercased token to a
 * FormulaElement, and CreateFormula passes the list to BuildFormula and then checks IsMismatched.
 * Problems are logged as Unity warnings and shown by the boolean result.
 */
using System;
using System.Collections.Generic;
using ZENVORIA.Extensions;
using UnityEngine;

namespace ZENVORIA.Formulas
{
	public class FormulaFactory
	{
		public static void Log(string s)
		{
			Debug.LogWarning("Formula: " + s);
		}

		/// <summary>
		/// Inserts a space where the character class changes (letters and quotes, digits and
		/// braces, anything else) and collapses runs of spaces, so "a+1" becomes "a + 1".
		/// </summary>
		public static string PadString(string fullString)
		{
			bool prevIsSpace = false;
			bool prevIsWord = false;
			bool prevIsNumber = false;
			bool prevIsSymbol = false;
			for (int i = 0; i < fullString.Length; i++)
			{
				bool isSpace = fullString[i] == ' ';
				bool isWord = char.IsLetter(fullString[i]) || fullString[i] == '"';
				bool isNumber = char.IsDigit(fullString[i]) || fullString[i] == '{' || fullString[i] == '}';
				bool isSymbol = !isWord && !isNumber;
				if (isSpace && prevIsSpace)
				{
					fullString = fullString.Remove(i, 1);
					i--;
				}
				else if (i != 0 && !(isWord && prevIsWord) && !(isNumber && prevIsNumber) && !(isSymbol && prevIsSymbol) && !prevIsSpace)
				{
					fullString = fullString.Insert(i, " ");
				}
				prevIsSpace = isSpace;
				prevIsWord = isWord;
				prevIsNumber = isNumber;
				prevIsSymbol = isSymbol;
			}
			return fullString;
		}

		public static List<FormulaElement> ElementsFromString(string fullString)
		{
			List<FormulaElement> list = new List<FormulaElement>();
			string[] tokens = fullString.Split(new char[]
			{
				' '
			});
			if (tokens.Length == 0)
			{
				return list;
			}
			for (int i = 0; i < tokens.Length; i++)
			{
				string token = tokens[i];
				// Uppercasing comes before every check, so quoted text also reaches FormulaElement
				// in uppercase.
				token = token.ToUpper();
				// Empty tokens from leading, trailing or doubled spaces become blank elements.
				if (string.IsNullOrEmpty(token))
				{
					list.Add(FormulaElement.BlankElement);
				}
				else if (Formula.ElementStrings.ContainsKey(token))
				{
					list.Add(new FormulaElement(token));
				}
				else if (FormulaEnum<FormulaSyntax>.IsDefined(token))
				{
					// A syntax name whose SyntaxToInt value is negative is dropped without a log
					// entry.
					int syntaxValue = Formula.SyntaxToInt((int)FormulaEnum<FormulaSyntax>.Parse(token));
					if (syntaxValue >= 0)
					{
						list.Add(new FormulaElement(syntaxValue));
					}
				}
				else if (token[0] == '{')
				{
					// "{3}" loses its braces and becomes a register; an unparsable one is logged
					// and adds no element.
					int registerIndex = -1;
					if (int.TryParse(token.Trim(new char[]
					{
						'{',
						'}'
					}), out registerIndex))
					{
						list.Add(new FormulaElement(Formula.RegisterFromInt(registerIndex)));
					}
					else
					{
						FormulaFactory.Log("Unidentified register element " + token + " in the formula " + string.Join(" ", tokens));
					}
				}
				else if (token[0] == '"')
				{
					list.Add(new FormulaElement(token.Trim(new char[]
					{
						'"'
					})));
				}
				else
				{
					// Any other token must be an integer; otherwise it is logged and kept as a
					// blank element.
					int value = 0;
					if (int.TryParse(token, out value))
					{
						list.Add(new FormulaElement(value));
					}
					else
					{
						FormulaFactory.Log("Unidentified formula element " + token + " in the formula " + string.Join(" ", tokens));
						list.Add(FormulaElement.BlankElement);
					}
				}
			}
			return list;
		}

		public static bool CreateFormula(Formula resultFormula, string fullString)
		{
			return FormulaFactory.CreateFormula(resultFormula, FormulaFactory.ElementsFromString(fullString));
		}

		/// <summary>
		/// Returns false for an empty list, for any exception from BuildFormula, or for a mismatch;
		/// resultFormula may already have been changed in those cases.
		/// </summary>
		public static bool CreateFormula(Formula resultFormula, List<FormulaElement> elementList)
		{
			if (elementList.Count == 0)
			{
				return false;
			}
			try
			{
				resultFormula.BuildFormula(elementList);
			}
			catch
			{
				FormulaFactory.Log("BuildFormula failed ");
				return false;
			}
			if (resultFormula.IsMismatched())
			{
				FormulaFactory.Log("Formula has mismatched elements to operations in the formula ");
				return false;
			}
			return true;
		}
	}
}
