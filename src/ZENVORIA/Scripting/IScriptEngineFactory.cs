/*
 * Describes an engine and its language by name and version, and creates engines.
 */
using System;

namespace ZENVORIA.Scripting 
{
	public interface IScriptEngineFactory
	{
		String EngineName {get;}
		String EngineVersion {get;}
		String LanguageName {get;}
		String LanguageVersion {get;}
		IScriptEngine CreateScriptEngine();
	}
}
