/*
 * A curtain conditional that reports its close condition only once OnSceneLoaded has been called.
 */
namespace BattleTech.Save.Core
{
	public class SceneLoadedCurtainConditional : CurtainConditional
	{
		public bool SceneLoaded { get; private set; }

		public void OnSceneLoaded()
		{
			SceneLoaded = true;
		}

		protected override bool CurtainCloseCondition()
		{
			return SceneLoaded;
		}
	}
}
