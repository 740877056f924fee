/*
 * Holds shared constants: two integer scope codes, Engine at 100 and Global at 200, and string
 * keys for script attributes, each prefixed "script.".
 */
namespace ZENVORIA.Scripting.Constants
{
	public class Scope {
		public const int Engine = 100;
		public const int Global = 200;
	}
	
	public class Attributes {
		public const string Argv = "script.argv";
		public const string Engine = "script.engine";
		public const string EngineVersion = "script.engine_version";
		public const string Filename = "script.filename";
		public const string Language = "script.language";
		public const string LanguageVersion = "script.language_version";
		public const string Name = "script.name";
	}
}
