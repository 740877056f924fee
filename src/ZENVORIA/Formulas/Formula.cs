using System;
using System.Collections.Generic;
using ZENVORIA.Collections;

namespace ZENVORIA.Formulas
{
	/// <summary>
	/// An expression over constants and registers. FormulaFactory turns text such as
	/// "IF {0} > 100 {0} / 2 ELSE {0}" into elements; BuildFormula parses them (usual precedence:
	/// OR, AND, comparisons and CONTAINS, + -, * / %, unary - and NOT) into postfix order, which
	/// Evaluate runs on a stack. Registers hold ints, strings or tag sets set through SetRegister.
	/// </summary>
	[Serializable]
	public class Formula
	{
		public const int RegisterCount = 10;

		/// <summary>
		/// Upper-case token to element type: every element name plus the usual symbols.
		/// </summary>
		public static readonly Dictionary<string, FormulaElementType> ElementStrings = CreateElementStrings();

		public List<BindingPair> bindings;

		private List<FormulaElement> elements = new List<FormulaElement>();

		private List<object> registers = new List<object>();

		public bool HasContents
		{
			get { return elements.Count > 0; }
		}

		private static Dictionary<string, FormulaElementType> CreateElementStrings()
		{
			Dictionary<string, FormulaElementType> dictionary = new Dictionary<string, FormulaElementType>();
			foreach (FormulaElementType type in FormulaEnum<FormulaElementType>.GetValues())
			{
				dictionary[FormulaEnum<FormulaElementType>.GetName(type)] = type;
			}
			string[] symbols = { "+", "-", "*", "/", "%", "==", "=", "!=", "<", ">", "<=", ">=", "&&", "||", "!", "(", ")" };
			FormulaElementType[] types = { FormulaElementType.ADD, FormulaElementType.SUBTRACT, FormulaElementType.MULTIPLY, FormulaElementType.DIVIDE, FormulaElementType.MODULO, FormulaElementType.EQUAL, FormulaElementType.EQUAL, FormulaElementType.NOTEQUAL, FormulaElementType.LESS, FormulaElementType.GREATER, FormulaElementType.LESSEQUAL, FormulaElementType.GREATEREQUAL, FormulaElementType.AND, FormulaElementType.OR, FormulaElementType.NOT, FormulaElementType.OPENPAREN, FormulaElementType.CLOSEPAREN };
			for (int i = 0; i < symbols.Length; i++)
			{
				dictionary[symbols[i]] = types[i];
			}
			return dictionary;
		}

		/// <summary>
		/// The constant a FormulaSyntax word stands for; below zero for words that are no value.
		/// </summary>
		public static int SyntaxToInt(int syntax)
		{
			switch ((FormulaSyntax)syntax)
			{
				case FormulaSyntax.FALSE:
				case FormulaSyntax.NONE:
				case FormulaSyntax.ZERO:
					return 0;
				case FormulaSyntax.TRUE:
				case FormulaSyntax.ONE:
					return 1;
				default:
					return -1;
			}
		}

		/// <summary>
		/// The element that reads register <paramref name="index"/>; NONE when out of range.
		/// </summary>
		public static FormulaElementType RegisterFromInt(int index)
		{
			if (index < 0 || index >= RegisterCount)
			{
				FormulaFactory.Log("Register index " + index + " out of range");
				return FormulaElementType.NONE;
			}
			return FormulaElementType.REGISTER0 + index;
		}

		public void SetRegister(int index, object value)
		{
			while (registers.Count <= index)
			{
				registers.Add(null);
			}
			registers[index] = value;
		}

		/// <summary>
		/// An unbound pair takes the next register, so bindings fill {0}, {1}, ... in the order added.
		/// </summary>
		public void AddBindingPair(BindingPair pair)
		{
			if (bindings == null)
			{
				bindings = new List<BindingPair>();
			}
			if (pair.registerIndex < 0)
			{
				pair.registerIndex = bindings.Count;
			}
			bindings.Add(pair);
		}

		/// <summary>
		/// Parses the elements (infix, blanks skipped) into postfix order. Throws on a syntax error and
		/// then keeps the previous contents. Expressions left side by side are kept; IsMismatched reports them.
		/// </summary>
		public void BuildFormula(List<FormulaElement> elementList)
		{
			List<FormulaElement> tokens = elementList.FindAll((FormulaElement e) => e.elementType != FormulaElementType.NONE);
			List<FormulaElement> output = new List<FormulaElement>();
			int pos = 0;
			while (pos < tokens.Count)
			{
				ParseExpression(tokens, ref pos, output, 0);
			}
			elements = output;
		}

		/// <summary>
		/// True unless the postfix elements leave exactly one value, never lacking an operand.
		/// </summary>
		public bool IsMismatched()
		{
			int depth = 0;
			foreach (FormulaElement element in elements)
			{
				int arity = Arity(element.elementType);
				if (depth < arity)
				{
					return true;
				}
				depth += 1 - arity;
			}
			return depth != 1;
		}

		/// <summary>
		/// Runs the formula on the current registers. Comparisons and logic give 1 or 0; a string or
		/// tag set counts as 1 when not empty; an unset register is 0; division by zero gives 0.
		/// </summary>
		public int Evaluate()
		{
			Stack<object> stack = new Stack<object>();
			foreach (FormulaElement element in elements)
			{
				FormulaElementType type = element.elementType;
				if (type == FormulaElementType.CONST)
				{
					stack.Push(element.val);
					continue;
				}
				if (type >= FormulaElementType.REGISTER0 && type <= FormulaElementType.REGISTER9)
				{
					int index = type - FormulaElementType.REGISTER0;
					stack.Push(index < registers.Count ? registers[index] : null);
					continue;
				}
				if (type == FormulaElementType.IF)
				{
					object otherwise = stack.Pop();
					object then = stack.Pop();
					stack.Push(ToInt(stack.Pop()) != 0 ? then : otherwise);
					continue;
				}
				if (Arity(type) == 1)
				{
					int operand = ToInt(stack.Pop());
					stack.Push(type == FormulaElementType.NEGATE ? -operand : (operand == 0 ? 1 : 0));
					continue;
				}
				object right = stack.Pop();
				stack.Push(Apply(type, stack.Pop(), right));
			}
			return ToInt(stack.Pop());
		}

		private static object Apply(FormulaElementType type, object left, object right)
		{
			int a = ToInt(left);
			int b = ToInt(right);
			switch (type)
			{
				case FormulaElementType.ADD: return a + b;
				case FormulaElementType.SUBTRACT: return a - b;
				case FormulaElementType.MULTIPLY: return a * b;
				case FormulaElementType.DIVIDE: return b == 0 ? 0 : a / b;
				case FormulaElementType.MODULO: return b == 0 ? 0 : a % b;
				case FormulaElementType.EQUAL: return AreEqual(left, right) ? 1 : 0;
				case FormulaElementType.NOTEQUAL: return AreEqual(left, right) ? 0 : 1;
				case FormulaElementType.LESS: return a < b ? 1 : 0;
				case FormulaElementType.GREATER: return a > b ? 1 : 0;
				case FormulaElementType.LESSEQUAL: return a <= b ? 1 : 0;
				case FormulaElementType.GREATEREQUAL: return a >= b ? 1 : 0;
				case FormulaElementType.AND: return a != 0 && b != 0 ? 1 : 0;
				case FormulaElementType.OR: return a != 0 || b != 0 ? 1 : 0;
				case FormulaElementType.CONTAINS: return Contains(left, right) ? 1 : 0;
				default: throw new InvalidOperationException("Formula: " + type + " is no operation");
			}
		}

		private static bool AreEqual(object left, object right)
		{
			if ((left == null || left is int) && (right == null || right is int))
			{
				return ToInt(left) == ToInt(right);
			}
			return object.Equals(left, right);
		}

		/// <summary>
		/// A tag set contains a tag (string) or all tags of another set; a string contains a substring.
		/// </summary>
		private static bool Contains(object left, object right)
		{
			TagSet tagSet = left as TagSet;
			if (tagSet != null)
			{
				return right is TagSet ? tagSet.ContainsAll((TagSet)right) : tagSet.Contains(right as string);
			}
			string text = left as string;
			return text != null && right is string && text.Contains((string)right);
		}

		private static int ToInt(object value)
		{
			if (value is int)
			{
				return (int)value;
			}
			if (value is string)
			{
				return ((string)value).Length > 0 ? 1 : 0;
			}
			TagSet tagSet = value as TagSet;
			return tagSet != null && !tagSet.IsEmpty ? 1 : 0;
		}

		private static int Arity(FormulaElementType type)
		{
			switch (type)
			{
				case FormulaElementType.NEGATE:
				case FormulaElementType.NOT:
					return 1;
				case FormulaElementType.IF:
					return 3;
				default:
					return type <= FormulaElementType.REGISTER9 ? 0 : 2;
			}
		}

		/// <summary>
		/// Binary operator precedence (higher binds tighter); -1 for elements that are no binary operator.
		/// </summary>
		private static int Precedence(FormulaElementType type)
		{
			switch (type)
			{
				case FormulaElementType.OR: return 1;
				case FormulaElementType.AND: return 2;
				case FormulaElementType.EQUAL:
				case FormulaElementType.NOTEQUAL:
				case FormulaElementType.LESS:
				case FormulaElementType.GREATER:
				case FormulaElementType.LESSEQUAL:
				case FormulaElementType.GREATEREQUAL:
				case FormulaElementType.CONTAINS:
					return 3;
				case FormulaElementType.ADD:
				case FormulaElementType.SUBTRACT:
					return 4;
				case FormulaElementType.MULTIPLY:
				case FormulaElementType.DIVIDE:
				case FormulaElementType.MODULO:
					return 5;
				default:
					return -1;
			}
		}

		private static void ParseExpression(List<FormulaElement> tokens, ref int pos, List<FormulaElement> output, int minPrecedence)
		{
			ParseUnary(tokens, ref pos, output);
			while (pos < tokens.Count)
			{
				FormulaElementType op = tokens[pos].elementType;
				int precedence = Precedence(op);
				if (precedence < 0 || precedence < minPrecedence)
				{
					return;
				}
				pos++;
				ParseExpression(tokens, ref pos, output, precedence + 1);
				output.Add(new FormulaElement(op));
			}
		}

		private static void ParseUnary(List<FormulaElement> tokens, ref int pos, List<FormulaElement> output)
		{
			if (pos >= tokens.Count)
			{
				throw new FormatException("Formula ends where a value is expected");
			}
			FormulaElement token = tokens[pos++];
			switch (token.elementType)
			{
				case FormulaElementType.SUBTRACT:
				case FormulaElementType.NOT:
					ParseUnary(tokens, ref pos, output);
					output.Add(new FormulaElement(token.elementType == FormulaElementType.NOT ? FormulaElementType.NOT : FormulaElementType.NEGATE));
					return;
				case FormulaElementType.OPENPAREN:
					ParseExpression(tokens, ref pos, output, 0);
					if (pos >= tokens.Count || tokens[pos].elementType != FormulaElementType.CLOSEPAREN)
					{
						throw new FormatException("Formula lacks a closing parenthesis");
					}
					pos++;
					return;
				case FormulaElementType.IF:
					ParseConditional(tokens, ref pos, output);
					return;
				default:
					if (Arity(token.elementType) != 0)
					{
						throw new FormatException("Formula has " + token + " where a value is expected");
					}
					output.Add(token);
					return;
			}
		}

		/// <summary>
		/// After IF: condition, value, then ELSEIF condition value ... and an optional ELSE value
		/// (0 without one). Emits condition, value, otherwise, IF.
		/// </summary>
		private static void ParseConditional(List<FormulaElement> tokens, ref int pos, List<FormulaElement> output)
		{
			ParseExpression(tokens, ref pos, output, 0);
			ParseExpression(tokens, ref pos, output, 0);
			FormulaElementType next = pos < tokens.Count ? tokens[pos].elementType : FormulaElementType.NONE;
			if (next == FormulaElementType.ELSEIF)
			{
				pos++;
				ParseConditional(tokens, ref pos, output);
			}
			else if (next == FormulaElementType.ELSE)
			{
				pos++;
				ParseExpression(tokens, ref pos, output, 0);
			}
			else
			{
				output.Add(new FormulaElement(0));
			}
			output.Add(new FormulaElement(FormulaElementType.IF));
		}
	}
}
