/*
 * Turns shell-like script text into evaluable statements. Parser's tokenizer splits words,
 * double-quoted strings with backslash escapes and # comments, and returns an empty token at the
 * end of each non-blank line. ParseLine reads those tokens to build either a variable assignment
 * or a command with arguments. ParseForExpansions splits each word into literal text and $name or
 * ${name} lookups. SimpleShScriptEngineFactory creates engines that are all handed one binding
 * table, filled from every ScriptBinding-marked type.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ZENVORIA.Scripting.SimpleSh {
	/// <summary>
	/// Being a struct, a copy carries its own position, so all calls must go through the same
	/// variable for parsing to advance.
	/// </summary>
	public struct Parser {
		private int lineNum;
		private int pos;
		private int len;
		private string source;
		private State state;

		private StringBuilder token;
		/// <summary>
		/// Count of tokens returned on the current line; it decides whether a newline yields an
		/// end-of-line marker and whether = may end the first word.
		/// </summary>
		private int lineTokens;

		private enum State {
			Whitespace,
			Word,
			String,
			StringEscape,
			Expansion,
			Comment,
		}

		private enum ExpansionState {
			Default,
			Dollar,
			Unbracketed,
			Bracketed,
		}

		public Parser(string source) {
			this.source = (source == null) ? String.Empty : source;
			this.pos = 0;
			this.lineNum = 0;
			this.len = this.source.Length;
			this.state = State.Whitespace;
			lineTokens = 0;
			token = new StringBuilder();
		}

		public Block ParseBlock() {
			Block b = new Block();
			IEvaluable statement;
			// Stops when ParseLine returns null at end of input.
			while((statement = ParseLine()) != null) {
				b.statements.Add(statement);
			}
			return b;
		}

		public IEvaluable ParseLine() {
			if(pos >= len) {
				return null;
			}

			string token;
			string current;

			token = NextToken();
			if(token == null) {
				return null;
			}
			// A first token ending in = comes from name= or name=value, since the tokenizer splits
			// at the first = of a line's first word; the rest of the line, spaces included,
			// becomes the value.
			if(token.EndsWith("=")) {
				return new VariableSet {
					variableName = token.Substring(0, token.Length - 1), 
					value = ParseForExpansions(NextRestOfLine())
				};
			}

			current = token;
			token = NextToken();
			if(String.Equals(token, "=")) {
				return new VariableSet {
					variableName = current, 
					value = ParseForExpansions(NextRestOfLine())
				};
			}
			// An empty token is the end-of-line marker and null is end of input; either one means
			// a command with no arguments.
			if(String.IsNullOrEmpty(token)) {
				ExecuteCommand result = new ExecuteCommand();
				result.args = new IEvaluable[1];
				result.args[0] = ParseForExpansions(current);
				return result;
			}
			else {
				List<IEvaluable> args = new List<IEvaluable>();
				args.Add(ParseForExpansions(current));
				do {
					args.Add(ParseForExpansions(token));
					token = NextToken();
				}
				while(!String.IsNullOrEmpty(token));

                return new ExecuteCommand { args = args.ToArray() };
			}
		}

		/// <summary>
		/// Splits text into literal and variable parts: a$b c yields literal a, variable b and
		/// literal " c". A backslash before $ is dropped and the $ kept as text, and a $ before
		/// whitespace or at the end stays literal. A single part is returned by itself rather than
		/// wrapped.
		/// </summary>
		public static IEvaluable ParseForExpansions(string str) {
			ConcatenateString result = new ConcatenateString();
			ExpansionState state = ExpansionState.Default;
			int index = 0;
			int lastChar = str.Length - 1;

			for(int ix = 0; ix <= lastChar; ix++) {
				char current = str[ix];

				switch(state) {
					case ExpansionState.Default:
						if(current == '$') {
							if(ix == 0 || str[ix - 1] != '\\') {
								if(index < ix) {
									result.parts.Add(new LiteralValue(str.Substring(index, ix - index)));
								}
								state = ExpansionState.Dollar;
								index = ix + 1;
							}
							else {
								if(index < ix - 1) {
									result.parts.Add(new LiteralValue(str.Substring(index, ix - 1 - index)));
								}
								index = ix;
							}
						}
						break;

					case ExpansionState.Dollar:
						if(current == '{') {
							index = ix + 1;
							state = ExpansionState.Bracketed;
						}
						else if(Char.IsWhiteSpace(current)) {
							state = ExpansionState.Default;
							// Index backs up so the $ is included in the following literal.
							index = ix - 1;
						}
						else {
							index = ix;
							state = ExpansionState.Unbracketed;
						}
						break;

					case ExpansionState.Unbracketed:
						if(Char.IsWhiteSpace(current) || ix == lastChar) {
							// At the last character the name includes that character, since no
							// whitespace follows to end it.
							int end = Char.IsWhiteSpace(current) ? ix : ix + 1;
							result.parts.Add(new VariableGet(str.Substring(index, end - index)));
							state = ExpansionState.Default;
							index = end;

						}
						break;

					case ExpansionState.Bracketed:
						if(current == '}' || ix == lastChar) {
							result.parts.Add(new VariableGet(str.Substring(index, ix - index)));
							state = ExpansionState.Default;
							index = ix + 1;
						}
						break;
				}
			}

			// Reached when the name starts on the last character, as in $x, because the Dollar
			// state moved on without an end check.
			if(state == ExpansionState.Unbracketed) {
				result.parts.Add(new VariableGet(str.Substring(index)));
				state = ExpansionState.Default;
				index = lastChar + 1;
			}

			if(state == ExpansionState.Dollar) {
				state = ExpansionState.Default;
				index = lastChar;
			}

			if(state == ExpansionState.Default && index <= lastChar) {
				result.parts.Add(new LiteralValue(str.Substring(index)));
			}

			if(result.parts.Count == 1) {
				return result.parts[0];
			}

			return result;
		}

		/// <summary>
		/// Returns everything up to, but not including, the next newline, which is consumed;
		/// lineNum is not advanced here.
		/// </summary>
		public string NextRestOfLine() {
			int start = this.pos;
			this.lineTokens = 0;
			while(this.pos < this.len) {
				char current = this.source[this.pos++];
				if(current == '\n') {
					return this.source.Substring(start, this.pos - start - 1);
				}
			}

			return this.source.Substring(start);
		}

		public string NextToken() {
			return _NextToken();
		}

		/// <summary>
		/// State carries over between calls, so a quote met while reading a word makes the next
		/// token a string.
		/// </summary>
		public string _NextToken() {
			this.token.Length = 0;
			while(this.pos < this.len) {
				char current = this.source[this.pos++];

				switch(this.state) {
					case State.Whitespace:
						if(current == '"') {
							this.state = State.String;
						}
						else if(current == '\n') {
							// Blank lines produce no marker, because lineTokens is still zero.
							this.lineNum++;
							if(this.lineTokens > 0) {
								this.lineTokens = 0;
								return String.Empty;
							}
						}
						else if(current == '#') {
							this.state = State.Comment;
						}
						else if(!Char.IsWhiteSpace(current)) {
							this.state = State.Word;
							this.token.Append(current);
						}
						break;

					case State.Comment:
						if(current == '\n') {
							this.state = State.Whitespace;
							this.lineNum++;
							if(this.lineTokens > 0) {
								this.lineTokens = 0;
								return String.Empty;
							}
						}
						break;

					case State.Word:
						if(current == '\n') {
							// The newline is pushed back so the next call sees it in the
							// Whitespace state and returns the end-of-line marker.
							this.pos--;
							this.state = State.Whitespace;
							this.lineTokens++;
							return this.token.ToString();
						}
						else if(Char.IsWhiteSpace(current)) {
							this.state = State.Whitespace;
							this.lineTokens++;
							return this.token.ToString();
						}
						else if(current == '=' && this.lineTokens == 0) {
							this.token.Append(current);
							this.state = State.Whitespace;
							this.lineTokens++;
							return this.token.ToString();
						}
						else if(current == '"') {
							this.state = State.String;
							this.lineTokens++;
							return this.token.ToString();
						}
						else {
							this.token.Append(current);
						}
						break;

					case State.String:
						if(current == '"') {
							this.state = State.Whitespace;
							this.lineTokens++;
							return this.token.ToString();

						}
						else if(current == '\\') {
							this.state = State.StringEscape;
						}
						else {
							this.token.Append(current);
						}
						break;

					case State.StringEscape:
						switch(current) {
							case 'n':
								this.token.Append('\n');
								break;

							case 'b':
								this.token.Append('\b');
								break;

							case '\\':
								this.token.Append('\\');
								break;

							case '"':
								this.token.Append('"');
								break;

							case '0':
								this.token.Append('\0');
								break;

							case 'a':
								this.token.Append('\a');
								break;

							case 'f':
								this.token.Append('\f');
								break;

							case 'r':
								this.token.Append('\r');
								break;

							case 't':
								this.token.Append('\t');
								break;

							case 'v':
								this.token.Append('\v');
								break;

							// Unknown escapes keep the backslash, so a backslash followed by q
							// yields both characters.
							default:
								this.token.Append('\\');
								this.token.Append(current);
								break;
						}
						this.state = State.String;
						break;
				}
			}

			if(this.state == State.String) {
				throw new FormatException("Encountered EOF while looking for '\"'");
			}

			// A final word without a trailing newline is returned here; the next call returns
			// null.
			if (token.Length > 0) {
				this.lineTokens++;
				return this.token.ToString();
			}

			return null;
		}
	}

	class SimpleShScriptEngineFactory : IScriptEngineFactory {
		private static IBindings globalBindings;

		/// <summary>
		/// Runs once, before the class is first used. It registers a factory instance and binds the
		/// static members of every ScriptBinding-marked type under lowercase names.
		/// </summary>
		static SimpleShScriptEngineFactory() {
			globalBindings = new BindingsDictionary();
			ScriptEngineFactoryRegistry.Register(new SimpleShScriptEngineFactory());
			foreach(Type type in ZENVORIA.Scripting.Reflection.ReflectionUtil.TypesWithAttributeInAppDomain<ZENVORIA.Scripting.Attributes.ScriptBinding>()) {
				ZENVORIA.Scripting.Reflection.ReflectionUtil.BindMembersByReflection(SimpleShScriptEngineFactory.globalBindings, type, null, ZENVORIA.Scripting.Reflection.ReflectionUtil.CaseMode.ForceLowercase);
			}
		}

		public string EngineName {
			get {
				return "SimpleSh-Unity3d";
			}
		}

		public string EngineVersion {
			get {
				return "1.0";
			}
		}

		public string LanguageName {
			get {
				return "simplesh";
			}
		}

		public string LanguageVersion {
			get {
				return "1.0";
			}
		}

		public IScriptEngine CreateScriptEngine() {
			SimpleShScriptEngine engine = new SimpleShScriptEngine(this);
			// Each engine is given the same globalBindings instance.
			engine.SetBindings(globalBindings, 200);
			return engine;
		}
	}
}
