// Stand-in for fastJSON's JSONParameters: only the settings that src sets.
namespace fastJSON
{
	public sealed class JSONParameters
	{
		/// <summary>Also write properties that have no public setter.</summary>
		public bool ShowReadOnlyProperties;
	}
}
