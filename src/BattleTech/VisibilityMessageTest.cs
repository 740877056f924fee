/*
 * Debug listener that subscribes to three visibility message types on a combat game's message
 * center and logs each message it receives through Unity's Debug.Log.
 */
using BattleTech;
using UnityEngine;

namespace BattleTech {
public class VisibilityMessageTest {
	
	public CombatGameState Combat;

	/// <summary>
	/// Subscribes during construction, so combat and its MessageCenter must already exist; a null
	/// combat throws here.
	/// </summary>
	public VisibilityMessageTest(CombatGameState combat) {
		this.Combat = combat;
		
		this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnVisibilityIncreased, new ReceiveMessageCenterMessage(this.OnVisibilityIncreased));
		this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnVisibilityAcquiredBlip, new ReceiveMessageCenterMessage(this.OnAcquiredBlip));
		this.Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnVisibilityAcquiredLOS, new ReceiveMessageCenterMessage(this.OnAcquiredLOS));
	}

	private void OnVisibilityIncreased(MessageCenterMessage visIncreasedMsg) {
		// The as cast gives null for a message of any other type, and the log line then shows only
		// the prefix text.
		VisibilityLevelIncreasedMessage message = visIncreasedMsg as VisibilityLevelIncreasedMessage;
		Debug.Log("visibility increased " + message);
	}

	private void OnAcquiredBlip(MessageCenterMessage visIncreasedMsg) {
		VisibilityBlipAcquiredMessage message = visIncreasedMsg as VisibilityBlipAcquiredMessage;
		Debug.Log("blip acquired " + message);
	}

	private void OnAcquiredLOS(MessageCenterMessage visIncreasedMsg) {
		VisibilityLOSAcquiredMessage message = visIncreasedMsg as VisibilityLOSAcquiredMessage;
		Debug.Log("los acquired " + message);
	}
}

}
