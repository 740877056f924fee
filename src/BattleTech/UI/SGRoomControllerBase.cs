/*
 * Defines what every dropship room controller must provide. Init stores the sim state and room
 * manager, marks the room inactive and then calls the subclass's InitWidgets, so widget setup can
 * already read simState. Subclasses record their open menu in curMenuType, and OnMenuClosed resets
 * it to INVALID_UNSET.
 */
using BattleTech.UI.Tooltips;
using ZENVORIA;
using UnityEngine;
using UnityEngine.Events;

namespace BattleTech.UI
{
	public abstract class SGRoomControllerBase
	{
		public SimGameState simState;

		public SGRoomManager roomManager;

		protected DropshipMenuType curMenuType;

		public bool roomActive = false;

		public abstract void InitWidgets();

		public abstract void NullWidgets();

		public abstract void RefreshData();

		public abstract bool EnterRoom();

		public abstract void PlayEnterVO();

		public abstract void LeaveRoom(bool ignoreFader = false);

		public abstract void CharacterClickedOn(SimGameState.SimGameCharacterType character);

		public abstract bool CanUseDiageticElements();

		public abstract bool IsDiegeticInThisRoom(SimGameState.SimGameCharacterType diegetic);

		public abstract DropshipMenuType GetCurrentMenu();

		public void Init(SimGameState sim, SGRoomManager manager)
		{
			this.simState = sim;
			this.roomManager = manager;
			this.roomActive = false;
			this.InitWidgets();
		}

		public virtual void OnMenuClosed()
		{
			this.curMenuType = DropshipMenuType.INVALID_UNSET;
		}
	}
}
