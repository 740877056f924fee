/*
 * A Unity component that, each frame, checks elapsed time and, once secondsBetweenMessages has
 * passed, logs and enqueues a RoundBeginMessage whose round number then goes up by one.
 */
using System;
using UnityEngine;
using ZENVORIA.Logging;

namespace BattleTech
{
	public class MessageSendingTestScript : MonoBehaviour
	{
		public float secondsBetweenMessages = 2.0f;
		public MessageCenterMessageType messageType;

		[NonSerialized, fastJSON.JsonIgnore] private static readonly ILog logger = ZENVORIA.Logging.Logger.GetLogger("EncounterLogic");

		float lastMessageSentTime;
		int roundNumber;

		void Start()
		{
			// Backdating by two intervals means the first Update already sends round 0 when the
			// interval is positive.
			lastMessageSentTime = Time.time - 2.0f * secondsBetweenMessages;
			roundNumber = 0;
		}

		void Update()
		{
			float time = Time.time;

			if (time - lastMessageSentTime > secondsBetweenMessages)
			{
				logger.Log("Sending roundBegin message " + roundNumber);
				EncounterLayerParent.EnqueueLoadAwareMessage(new RoundBeginMessage(roundNumber++, "TODO-Pass a real guid for test"));
				lastMessageSentTime = time;
			}
		}
	}
}
