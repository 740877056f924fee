using System;
using System.Collections.Generic;
using ZENVORIA.Extensions;
using UnityEngine;

namespace ZENVORIA.Formulas
{
	/// <summary>
	/// Turns formula text into elements and builds a Formula from them; anything unrecognised is
	/// logged as a warning.
	/// </summary>
	public class FormulaFactory
	{
		public static void Log(string s)
		{
			Debug.LogWarning("Formula: " + s);
		}

		/// <summary>
		/// Puts a space wherever the character class changes and collapses repeated spaces, e.g.
		/// "{3}*2" becomes "{3} * 2". Classes are letters and quotes, digits and braces, and
		/// everything else.
		/// </summary>
		public static string PadString(string fullString)
		{
			bool flag = false;
			bool flag2 = false;
			bool flag3 = false;
			bool flag4 = false;
			for (int i = 0; i < fullString.Length; i++)
			{
				bool flag5 = fullString[i] == ' ';
				bool flag6 = char.IsLetter(fullString[i]) || fullString[i] == '"';
				bool flag7 = char.IsDigit(fullString[i]) || fullString[i] == '{' || fullString[i] == '}';
				bool flag8 = !flag6 && !flag7;
				if (flag5 && flag)
				{
					fullString = fullString.Remove(i, 1);
					i--;
				}
				else if (i != 0 && !(flag6 && flag2) && !(flag7 && flag3) && !(flag8 && flag4) && !flag)
				{
					// The index now points at the inserted space, but the flags still come from
					// the original character, so it is not split again.
					fullString = fullString.Insert(i, " ");
				}
				flag = flag5;
				flag2 = flag6;
				flag3 = flag7;
				flag4 = flag8;
			}
			return fullString;
		}

		public static List<FormulaElement> ElementsFromString(string fullString)
		{
			List<FormulaElement> list = new List<FormulaElement>();
			string[] array = fullString.Split(new char[]
			{
				' '
			});
			if (array.Length == 0)
			{
				return list;
			}
			for (int i = 0; i < array.Length; i++)
			{
				string text = array[i];
				// Upper-casing lets tokens match the upper-case enum keys, but it also upper-cases
				// quoted text.
				text = text.ToUpper();
				if (string.IsNullOrEmpty(text))
				{
					// Adjacent spaces produce empty tokens, which become blank elements.
					list.Add(FormulaElement.BlankElement);
				}
				else if (Formula.ElementStrings.ContainsKey(text))
				{
					list.Add(new FormulaElement(text));
				}
				else if (FormulaEnum<FormulaSyntax>.IsDefined(text))
				{
					int num = Formula.SyntaxToInt((int)FormulaEnum<FormulaSyntax>.Parse(text));
					if (num >= 0)
					{
						// Syntax names that map below zero are dropped without a log.
						list.Add(new FormulaElement(num));
					}
				}
				else if (text[0] == '{')
				{
					int num2 = -1;
					if (int.TryParse(text.Trim(new char[]
					{
						'{',
						'}'
					}), out num2))
					{
						list.Add(new FormulaElement(Formula.RegisterFromInt(num2)));
					}
					else
					{
						// Unlike other unknown tokens, a bad register adds no blank element.
						FormulaFactory.Log("Unidentified register element " + text + " in the formula " + string.Join(" ", array));
					}
				}
				else if (text[0] == '"')
				{
					list.Add(new FormulaElement(text.Trim(new char[]
					{
						'"'
					})));
				}
				else
				{
					int num3 = 0;
					if (int.TryParse(text, out num3))
					{
						list.Add(new FormulaElement(num3));
					}
					else
					{
						FormulaFactory.Log("Unidentified formula element " + text + " in the formula " + string.Join(" ", array));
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

		public static bool CreateFormula(Formula resultFormula, List<FormulaElement> elementList)
		{
			// An empty list fails without logging.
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
