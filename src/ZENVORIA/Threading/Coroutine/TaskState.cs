// ReSharper disable once CheckNamespace
namespace ZENVORIA.Threading.Coroutine
{
	public enum TaskState {
		/// <summary>
		/// Init is 0, so a default state reads as not yet started.
		/// </summary>
		Init,
		Running,
		Done,
		Cancelled,
        Error
	}
}
