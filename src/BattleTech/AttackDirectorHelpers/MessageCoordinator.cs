using System.Collections.Generic;

namespace BattleTech.AttackDirectorHelpers
{
    /// <summary>
    /// Holds the impact and resolve-damage messages an attack sequence expects, in firing order:
    /// for each group and weapon, every shot's impact and then that weapon's damage resolution.
    /// A message may be processed only when every expected message before it is complete; early
    /// ones are stored and replayed when their turn comes.
    /// </summary>
    public class MessageCoordinator
    {
        private List<ExpectedMessage> expectedMessages = new List<ExpectedMessage>();

        public void Initialize(AttackDirector.AttackSequence attackSequence, WeaponHitInfo?[][] weaponHitInfo)
        {
            expectedMessages.Clear();
            for (int group = 0; group < weaponHitInfo.Length; group++)
            {
                if (weaponHitInfo[group] == null)
                {
                    continue;
                }
                for (int weapon = 0; weapon < weaponHitInfo[group].Length; weapon++)
                {
                    if (!weaponHitInfo[group][weapon].HasValue)
                    {
                        continue;
                    }
                    WeaponHitInfo hitInfo = weaponHitInfo[group][weapon].Value;
                    for (int shot = 0; shot < hitInfo.numberOfShots; shot++)
                    {
                        expectedMessages.Add(new ExpectedImpact(attackSequence, hitInfo, shot));
                    }
                    expectedMessages.Add(new ExpectedResolveDamange(attackSequence, hitInfo));
                }
            }
        }

        /// <summary>
        /// Unexpected messages are never held back, so a message no entry matches may be processed.
        /// </summary>
        public bool CanProcessMessage(MessageCenterMessage message)
        {
            for (int i = 0; i < expectedMessages.Count; i++)
            {
                ExpectedMessage expected = expectedMessages[i];
                if (expected.Completed)
                {
                    continue;
                }
                if (expected.Matches(message))
                {
                    expected.ClearForProcessing();
                    return true;
                }
                if (FindIncomplete(message) != null)
                {
                    return false;
                }
                ExpectedMessage.logger.LogWarning("MessageCoordinator: processing a message no entry expects.");
                return true;
            }
            return true;
        }

        public void StoreMessage(MessageCenterMessage message)
        {
            ExpectedMessage expected = FindIncomplete(message);
            if (expected != null)
            {
                expected.StoreMessage(message);
            }
        }

        /// <summary>
        /// Marks the message's entry complete, then replays the next entry's stored message, if
        /// any; that replay completes in turn and releases the one after it.
        /// </summary>
        public void MessageComplete(MessageCenterMessage message)
        {
            ExpectedMessage expected = FindIncomplete(message);
            if (expected == null)
            {
                return;
            }
            expected.SetAsCompleted();
            for (int i = 0; i < expectedMessages.Count; i++)
            {
                if (!expectedMessages[i].Completed)
                {
                    expectedMessages[i].FireEarlyMessage();
                    return;
                }
            }
        }

        public bool VerifyAllMessagesComplete()
        {
            bool allComplete = true;
            for (int i = 0; i < expectedMessages.Count; i++)
            {
                if (!expectedMessages[i].Completed)
                {
                    ExpectedMessage.logger.LogError("MessageCoordinator: incomplete message " + expectedMessages[i].GetDebugString());
                    allComplete = false;
                }
            }
            return allComplete;
        }

        private ExpectedMessage FindIncomplete(MessageCenterMessage message)
        {
            for (int i = 0; i < expectedMessages.Count; i++)
            {
                if (!expectedMessages[i].Completed && expectedMessages[i].Matches(message))
                {
                    return expectedMessages[i];
                }
            }
            return null;
        }
    }
}
