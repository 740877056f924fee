/*
 * Button that exposes one DOTweenAnimation list per state from Enabled to Disabled, plus
 * StartTweens and StopTweens, which take any such list.
 */
using System.Collections.Generic;
using DG.Tweening;

namespace BattleTech.UI
{
	public interface IDOTweenButton
	{
		List<DOTweenAnimation> OnEnabledTweens { get; }

		List<DOTweenAnimation> OnSelectedTweens { get; }

		List<DOTweenAnimation> OnHighlightedTweens { get; }

		List<DOTweenAnimation> OnPressedTweens { get; }

		List<DOTweenAnimation> OnUnavailableTweens { get; }

		List<DOTweenAnimation> OnDisabledTweens { get; }

		void StartTweens(List<DOTweenAnimation> list);

		void StopTweens(List<DOTweenAnimation> list);
	}
}
