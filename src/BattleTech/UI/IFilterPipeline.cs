/*
 * Pipeline that filters an input sequence of T1 into an output sequence.
 */
using System.Collections.Generic;

namespace BattleTech.UI
{
	public interface IFilterPipeline<T1>
	{
		IEnumerable<T1> Filter(IEnumerable<T1> input);
	}
}
