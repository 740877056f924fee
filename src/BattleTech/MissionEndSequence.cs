/*
 * Ends a mission by optionally playing a closing conversation and then showing the result. OnAdded
 * picks the success or failure dialogue. If that dialogue exists and has content, the sequence
 * subscribes to dialogue completion and pushes an interrupt dialogue; otherwise it goes straight
 * to the ending screen. The ending screen sets music and voice by result, shows the victory or
 * failure screen on the HUD and pushes a slow pull-back camera. The sequence never reports itself
 * complete.
 */
using BattleTech.UI;
using Localize;
using System.Collections.Generic;
using UnityEngine;

namespace BattleTech
{
    // This sequence is responsible for the victory and defeat messages at the end of a mission
    public class MissionEndSequence : InterruptSequence
    {
        /// <summary>
        /// Victory picks the success dialogue and screen; Retreat and every other result get the
        /// failure screen, each with different voice lines.
        /// </summary>
        private MissionResult result;
        private CombatHUD hud;

        /// <summary>
        /// Seconds the closing camera takes to move.
        /// </summary>
        private const float timeToShowCamera = 16f;

        public MissionEndSequence(CombatGameState Combat, CombatHUD hud, MissionResult result) : base(Combat)
        {
            this.result = result;
            this.hud = hud;
        }

        public override void OnAdded()
        {
            base.OnAdded();

            PlayMissionEndConvo();
        }

        /// <summary>
        /// Pulls the camera 800 units back along its view direction, at least 400 above the terrain
        /// there, facing where the camera was. For example, a pulled-back point at height 300 over
        /// ground at 50 is raised to 450. Nothing happens when no CameraControl exists.
        /// </summary>
        private void ShowCamera()
        {
            if (CameraControl.Instance != null)
            {
                CameraControl cameraControl = CameraControl.Instance;

                Vector3 forward = cameraControl.transform.position + cameraControl.transform.rotation * Vector3.forward * -800f;
                forward.y = Mathf.Max(forward.y, base.Combat.MapMetaData.GetLerpedHeightAt(forward, false) + 400f);

                Quaternion farRotation = Quaternion.LookRotation(cameraControl.transform.position - forward);
                PositionAndRotation farPosition = new PositionAndRotation(forward, farRotation, Combat.Constants);

                List<PositionAndRotation> camLocations = new List<PositionAndRotation>();
                camLocations.Add(farPosition);
				// A single waypoint reached with SlowStart movement over 16 seconds.
				CameraSequence cameraSequence = new CameraSequence(null, Combat, camLocations, timeToShowCamera, CameraMovementType.SlowStart, false, false);

                this.SetCamera(cameraSequence, -1);
                Combat.MessageCenter.PublishMessage(new AddSequenceToStackMessage(cameraSequence));
            }
        }

        public override bool IsValidMultiSequenceChild
        {
            get
            {
                return false;
            }
        }
        
        public override bool IsParallelInterruptable
        {
            get
            {
                return false;
            }
        }

        public override bool IsCancelable
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Always false, so the sequence stays in place after the ending screen is shown.
        /// </summary>
        public override bool IsComplete
        {
            get
            {
                return false;
            }
        }

        private void PlayMissionEndConvo()
        {
            // A null GUID skips the dialogue and shows the ending screen directly.
            string DialogueGuid = (result == MissionResult.Victory) ? DialogueGameLogic.missionSuccessDialogueGuid : DialogueGameLogic.missionFailedDialogueGuid;
            CombatGameState.gameInfoLogger.Log("=== PlayMissionEndConvo: " + DialogueGuid);
            if (DialogueGuid != null)
            {
                PublishDialogMessages(DialogueGuid);
            }
            else
            {
                ShowEndingScreen();
            }            
        }

        /// <summary>
        /// Falls back to the ending screen when the dialogue item is missing or has no contents, so
        /// the screen appears whether or not a conversation plays.
        /// </summary>
        private void PublishDialogMessages(string dialogueGuid)
        {
            DialogueGameLogic dialogueLogic = Combat.ItemRegistry.GetItemByGUID<DialogueGameLogic>(dialogueGuid);
            ConversationContent conversationContent = null;
            if (dialogueLogic != null)
            {
                conversationContent = dialogueLogic.conversationContent;
            }
            
            if (conversationContent != null && conversationContent.contents.Length > 0)
            {
                // The subscription is made before the dialogue sequence is pushed;
                // OnDialogComplete then shows the ending screen.
                Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.OnDialogueComplete, new ReceiveMessageCenterMessage(this.OnDialogComplete));

                AddSequenceToStackMessage msg = new AddSequenceToStackMessage(new InterruptDialogSequence(
                    Combat,
                    hud.DialogWidget,
                    dialogueGuid,
                    false));
                Combat.MessageCenter.PublishMessage(msg);
            }
            else
            {
                ShowEndingScreen();
            }
        }

        private void OnDialogComplete(MessageCenterMessage message)
        {
            ShowEndingScreen();
        }

        private void ShowEndingScreen()
        {
            bool victory = result == MissionResult.Victory;

            // Unsubscribes with a new delegate over the same instance method; this also runs on
            // paths where no subscription was made.
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.OnDialogueComplete, new ReceiveMessageCenterMessage(OnDialogComplete));

            // show any stuff ont he UI
            if (victory)
            {
                AudioEventManager.SetMusicState(AudioEventManager.musicCurrentMusicState, AudioSwitch_Mission_Status.victory, AudioState_Player_State.alive);

                AudioEventManager.PlayComputerVO(ComputerVOEvents.Mission_Success);
                this.hud.ShowVictoryScreen();
                
            }
            else if (result == MissionResult.Retreat)
            {
                AudioEventManager.SetMusicState(AudioEventManager.musicCurrentMusicState, AudioSwitch_Mission_Status.death, AudioState_Player_State.dead);

                // Retreat plays a random pilot line from the local player's units instead of the
                // computer voice.
                AudioEventManager.PlayRandomPilotVO(VOEvents.Commander_Retreat, Combat.LocalPlayerTeam, Combat.LocalPlayerTeam.units);
                this.hud.ShowFailureScreen();
            }
            else
            {
                AudioEventManager.SetMusicState(AudioEventManager.musicCurrentMusicState, AudioSwitch_Mission_Status.death, AudioState_Player_State.dead);

                AudioEventManager.PlayComputerVO(ComputerVOEvents.Mission_Fail);
                this.hud.ShowFailureScreen();
            }

            // In every branch, the closing camera is pushed after the HUD screen.
            ShowCamera();
        }
    }
}
