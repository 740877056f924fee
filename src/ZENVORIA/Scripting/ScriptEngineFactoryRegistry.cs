using System.Collections.Generic;

namespace ZENVORIA.Scripting
{
	/// <summary>
	/// The script engine factories known to the program, by language name.
	/// </summary>
	public static class ScriptEngineFactoryRegistry
	{
		private static readonly Dictionary<string, IScriptEngineFactory> factories = new Dictionary<string, IScriptEngineFactory>();

		public static void Register(IScriptEngineFactory factory)
		{
			lock (factories)
			{
				factories[factory.LanguageName] = factory;
			}
		}

		public static IScriptEngineFactory GetFactory(string languageName)
		{
			lock (factories)
			{
				IScriptEngineFactory factory;
				return factories.TryGetValue(languageName, out factory) ? factory : null;
			}
		}
	}
}
