using System;
using UnityEngine;

namespace BattleTech
{
	// Token: 0x02004F1D RID: 20253
	public class SimGameTranisitionTrigger : StateMachineBehaviour
	{
		// Token: 0x17003AC0 RID: 15040
		// (get) Token: 0x06003E29 RID: 15913 RVA: 0x0011C2B8 File Offset: 0x0011A6B8
		private static SimGameSpaceController controller
		{
			get
			{
				// One cached controller is shared by every instance. The Unity null check also
				// treats a destroyed controller as missing, which forces a new lookup.
				if (SimGameTranisitionTrigger._controller == null)
				{
					SimGameTranisitionTrigger._controller = UnityEngine.Object.FindObjectOfType<SimGameSpaceController>();
				}
				return SimGameTranisitionTrigger._controller;
			}
		}

		// Token: 0x06003E2A RID: 15914 RVA: 0x0011C2E0 File Offset: 0x0011A6E0
		public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (this.fireEnter)
			{
				// A SimGameSpaceController must exist in the scene whenever a flagged state is
				// entered or exited.
				SimGameTranisitionTrigger.controller.TransitionStart(animator, stateInfo);
			}
			if (this.refreshSunEnter)
			{
				SimGameTranisitionTrigger.controller.SetSystem();
			}
		}

		// Token: 0x06003E2B RID: 15915 RVA: 0x0011C310 File Offset: 0x0011A710
		public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (this.fireExit)
			{
				SimGameTranisitionTrigger.controller.TransitionEnd(animator, stateInfo);
			}
		}

		// Token: 0x06003E2C RID: 15916 RVA: 0x0011C330 File Offset: 0x0011A730
		private void OnDestroy()
		{
			// Destroying any instance clears the shared cache, so the next access searches the
			// scene again.
			SimGameTranisitionTrigger._controller = null;
		}

		// Token: 0x040313FD RID: 320509
		private static SimGameSpaceController _controller;

		// Token: 0x040313FE RID: 320510
		public bool fireEnter = true;

		// Token: 0x040313FF RID: 320511
		public bool fireExit = true;

		// Token: 0x04031400 RID: 320512
		public bool refreshSunEnter;
	}
}
