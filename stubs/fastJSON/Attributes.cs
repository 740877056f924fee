// Stand-in for fastJSON's member attributes: only the ones that src uses.
using System;

namespace fastJSON
{
	/// <summary>Keeps a field or property out of JSON.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class JsonIgnore : Attribute
	{
	}

	/// <summary>Puts a non-public field or property into JSON.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
	public sealed class JsonSerialized : Attribute
	{
	}
}
