namespace ZENVORIA.Collections.Generic
{
	/// <summary>
	/// Two values kept together; both fields stay writable so the holder can update them in place.
	/// </summary>
	public class Pair<A, B>
	{
		public A a;
		public B b;

		public Pair(A a, B b)
		{
			this.a = a;
			this.b = b;
		}
	}
}
