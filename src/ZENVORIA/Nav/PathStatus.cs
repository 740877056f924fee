namespace ZENVORIA.Nav
{
	public enum PathStatus
	{
		/// <summary>
		/// Invalid is 0, so an unset status never reads as Complete.
		/// </summary>
		Invalid,
		Partial,		// Only part of the path could be calculated (error in the target location?)
		Complete		// The whole path was successfully calculated
	}
}
