/*
 * Compiles script source from a reader or a string into a CompiledScript.
 */
using System.IO;

namespace ZENVORIA.Scripting 
{
	public interface ICompilable
	{
		CompiledScript Compile(TextReader reader);
		CompiledScript Compile(string script);
	}
}
