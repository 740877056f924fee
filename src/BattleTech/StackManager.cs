/*
 * Runs combat sequences as a stack whose top is index 0, plus a separate parallel list whose
 * entries all update side by side. Sequences arrive through message-center handlers and are routed
 * by AddStackSequence into a parent MultiSequence, onto an interrupt's pending list, or onto the
 * top of the stack. Each Update advances only the top stack entry and every parallel entry,
 * popping finished ones and resuming what they had paused. Speed multipliers set in Update feed
 * the progressive delta-time helpers that sequences use for animation timing. Sequences can be
 * found by GUID, then approved (marked valid) or rejected, which undoes them and everything
 * stamped with an equal or later message index.
 */
using System;
using System.Collections.Generic;
using BattleTech.UI;
using ZENVORIA.Logging;
using ZENVORIA.Util;
using SVGImporter;
using UnityEngine;
using System.Linq;
using BattleTech.Framework;

namespace BattleTech
{
    /// <summary>
    /// Owns the main stack, the parallel list and a completed list, and must be constructed before
    /// any of the add messages it subscribes to are published.
    /// </summary>
    public class StackManager

    {
        /// <summary>
        /// Scratch slots that the lookup loops below reuse instead of locals; each call overwrites
        /// them, so they hold no meaning between calls.
        /// </summary>
        private OrderSequence tempOrders;
        private MultiSequence tempMSeq;

        /// <summary>
        /// Set to Warning level, so the LogError desync dump always passes the filter while routine
        /// info is dropped.
        /// </summary>
        private static ILog logger = Logger.GetLogger( "CombatLog.GameLogic", LogLevel.Warning );  

        // datastructure stuff
        private List<IStackSequence> SequenceStack { get; set; }

        //This is a hack for the debug HUD.
        public List<IStackSequence> DEBUG_SequenceStack => SequenceStack;

        /// <summary>
        /// Sequences that run alongside the stack; order is insertion order, and all of them update
        /// each frame unless an interrupt holds the top of the stack.
        /// </summary>
        private List<IStackSequence> ParallelStack { get; set; }
        /// <summary>
        /// Sequences kept after completion so they can still be found by GUID for approval or
        /// rejection; UpdateCompletedList purges ones marked valid.
        /// </summary>
        private List<IStackSequence> CompletedSequences { get; set; }

        public CombatGameState Combat { get; private set; }
        
        /// <summary>
        /// Starts at 1, so the first NextStackUID read returns 1 and the next returns 2.
        /// </summary>
        private int stackUID = 1;
        public int NextStackUID
        {
            // Post-increment: every read hands out the current value and advances the counter, so
            // reading this property has a side effect.
            get { return stackUID++; }
        }

        // Timefactor for DEBUG purposes
        public float DEBUG_TimeMultiplier { get; private set; }

        // Timefactor for "hurry up and watch the fight" feature
        public float TimeMultiplier { get; private set; }
        /// <summary>
        /// Set every Update from the speed-up setting; stays at 1 in network games or when the
        /// setting is off.
        /// </summary>
        public float AttackTimeMultiplier { get; private set; }

        /// <summary>
        /// Only the topmost order sequence found is checked, so a completed order above an
        /// unfinished one reports false.
        /// </summary>
        public bool IsAnyOrderActive
        {
            get
            {
                OrderSequence activeOrders = GetAnyOrderSequence();

                return activeOrders != null && !activeOrders.IsComplete;
            }
        }

        /// <summary>
        /// Same test, but also finds orders nested as children of a MultiSequence, which is where
        /// they sit in non-interleaved play.
        /// </summary>
        public bool IsAnyOrderActiveIncludeNonInterleaved
        {
            get
            {
                OrderSequence activeOrders = GetAnyOrderSequence(true);

                return activeOrders != null && !activeOrders.IsComplete;
            }
        }

        /// <summary>
        /// Index 0 is the top, so the bottom is the last element; null on an empty stack.
        /// </summary>
        public IStackSequence GetBottomOfStack
        {
            get { return (SequenceStack.Count == 0) ? null : SequenceStack[SequenceStack.Count - 1]; }
        }

        // provide same-timed deltaTime calcs.
        public float deltaTime { get { return Time.deltaTime * DEBUG_TimeMultiplier; } }

        /// <summary>
        /// Picks the move speed-up factor when the caller asks for speed-up, otherwise the
        /// universal TimeMultiplier, then applies the same curve as the private overload.
        /// </summary>
        public float GetProgressiveDeltaTime(float t, bool isSpedUp)
        {
            return GetProgressiveDeltaTime(t, isSpedUp ? Combat.Constants.CombatUIConstants.MoveSpeedUpFactor : TimeMultiplier);
        }

        /// <summary>
        /// With the default t of 0, t is clamped to 0.1, giving a factor of 1000 that is then
        /// capped at the multiplier, so the full speed-up applies.
        /// </summary>
        public float GetProgressiveAttackDeltaTime(float t = 0f)
        {
            // The universal attack multiplier wins; a per-attack speed-up is consulted only when
            // no universal speed-up is on.
            float multiplier = AttackTimeMultiplier;
            // special attack speed up factor only for cases where no universal speed up is in effect
            if (Mathf.Approximately( multiplier, 1f ))
            {
                // Only the topmost attack sequence on the main stack decides whether its own
                // speed-up flag applies.
                AttackStackSequence attack = GetAnyAttackSequence();
                if (attack != null && attack.isSpedUp)
                {
                    multiplier = Combat.Constants.CombatUIConstants.AttackSpeedUpFactor;
                }
            }

            return GetProgressiveDeltaTime(t, multiplier);
        }

        /// <summary>
        /// Speeds up time by (1/t)^3 capped at the multiplier, with t clamped to 0.1..1; t=1 gives
        /// normal speed, t=0.5 gives 8, and t=0.2 gives 125. Example with multiplier 4: t=0.5
        /// yields 8, capped to 4, so the result is deltaTime*4.
        /// </summary>
        private float GetProgressiveDeltaTime(float t, float multiplier)
        {
            // Multipliers under 1.1 count as no speed-up, and an active async dialog forces normal
            // speed so it isn't hurried.
            if (multiplier < 1.1f || GetAsyncDialogSequence() != null)
            {
                return deltaTime;
            }
            else {
                if (t < 0.1f)
                    t = 0.1f;
                if (t > 1)
                    t = 1;

                float p = 1f / t;
                p = p*p*p;
                if (p > multiplier)
                    p = multiplier;

                return deltaTime * p;
            }
        }

        /// <summary>
        /// Saving is allowed only in the idle shape: exactly two stack entries, a
        /// TeamActivationSequence on top and an AutoCompleteSequence beneath, with nothing in the
        /// parallel list.
        /// </summary>
        public bool CanSave(bool logDetails)
        {
            bool stackCorrect = (SequenceStack.Count == 2);
            bool noParallelStack = (ParallelStack.Count == 0);

            if (logDetails)
            {
                GameInstance.gameInfoLogger.Log($"[CanSave] stackPasses {stackCorrect}, parallelStackPasses {noParallelStack}");
            }

            if (stackCorrect)
            {
                // Checked only after the count test, so indexing 0 and 1 can't go out of range.
                stackCorrect = SequenceStack[0] is TeamActivationSequence &&
                               SequenceStack[1] is AutoCompleteSequence;

                if (logDetails)
                {
                    GameInstance.gameInfoLogger.Log($"[CanSave] stackPasses with correct sequences {stackCorrect}");
                }
            }

            return stackCorrect && noParallelStack;
        }


        /// <summary>
        /// Subscribes the four message handlers that are the only way sequences enter this manager;
        /// OnCombatGameDestroyed must be called to detach them.
        /// </summary>
        public StackManager(CombatGameState combat)
        {
            Combat = combat;

            SequenceStack = new List<IStackSequence>();
            CompletedSequences = new List<IStackSequence>();
            ParallelStack = new List<IStackSequence>();

            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceToStackMessage,
                new ReceiveMessageCenterMessage(AddStackSequence));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddParallelSequenceToStackMessage,
                new ReceiveMessageCenterMessage(AddParallelSequence));
            Combat.MessageCenter.AddSubscriber(MessageCenterMessageType.AddSequenceListToStackMessage,
                new ReceiveMessageCenterMessage(AddStackSequenceList));
            Combat.MessageCenter.AddSubscriber( MessageCenterMessageType.DesyncDetectedMessage, new ReceiveMessageCenterMessage( LogStackForDesync ) );

            //There are other ways of doing this, but this is fast, and easy, and it should always be safe.
            DEBUG_TimeMultiplier = 1.0f;
        }

        /// <summary>
        /// Removal works with fresh delegate instances because C# delegates compare equal by target
        /// and method; Clear then drops every held sequence without calling OnComplete or
        /// OnCanceled.
        /// </summary>
        public void OnCombatGameDestroyed()
        {
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceToStackMessage,
                new ReceiveMessageCenterMessage(AddStackSequence));
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddParallelSequenceToStackMessage,
                new ReceiveMessageCenterMessage(AddParallelSequence));
            Combat.MessageCenter.RemoveSubscriber(MessageCenterMessageType.AddSequenceListToStackMessage,
                new ReceiveMessageCenterMessage(AddStackSequenceList));
                Combat.MessageCenter.RemoveSubscriber( MessageCenterMessageType.DesyncDetectedMessage, new ReceiveMessageCenterMessage( LogStackForDesync ) );
            Clear();
        }

        /// <summary>
        /// Dumps the main stack from index 0 (top) to the last entry (bottom); parallel and
        /// completed sequences are not included.
        /// </summary>
        private void LogStackForDesync( MessageCenterMessage message )
        {
            logger.LogError( "[STACKMANAGER DESYNC INFO: TOP OF STACK]" );
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                logger.LogError($"[Sequence {i}]: {CombatDebugStackDisplay.GetStackEntryText(SequenceStack[i])}");
            }
            logger.LogError( "[STACKMANAGER DESYNC INFO: BOTTOM OF STACK]" );
        }

        /// <summary>
        /// Per-frame driver: refresh speed factors, purge one approved completed group, pop
        /// finished top entries, resume the new top if needed, update it, then clean up and update
        /// the parallel list.
        /// </summary>
        public void Update()
        {
            // update speed
            if (BattleTech.Save.ActiveOrDefaultSettings.CloudSettings.speedUpCombat &&
                !this.Combat.NetworkGameInstance.IsNetworkGameActive())
            {
                TimeMultiplier = Combat.Constants.CombatUIConstants.MoveSpeedUpFactor;
                AttackTimeMultiplier = Combat.Constants.CombatUIConstants.AttackSpeedUpFactor;
            }
            else {
                this.TimeMultiplier = 1.0f;
                this.AttackTimeMultiplier = 1.0f;
            }
            
            // Handles at most one valid completed root per frame; see UpdateCompletedList.
            UpdateCompletedList();

            // update sequence stack
            int numCompleted = 0;
            // Stays null when the stack is empty, so parallel sequences then all update normally.
            InterruptSequence interrupt = null;

            // remove complete sequences
            while (SequenceStack.Count > 0 && SequenceStack[0].IsComplete)
            {
                IStackSequence complete = SequenceStack[0];
                Combat.MessageCenter.PublishMessage(new SequenceCompleteMessage(complete));
                SequenceStack.RemoveAt(0);
                complete.OnComplete();
                numCompleted++;
            }

            // update newest sequence on stack
            if (SequenceStack.Count > 0)
            {
                interrupt = SequenceStack[0] as InterruptSequence;
                // Resuming happens only after a pop; a top that was merely paused by some other
                // means is left paused.
                if (numCompleted > 0)
                {
                    if (SequenceStack[0].IsPaused)
                    {
                        SequenceStack[0].OnResume();
                    }
                    // handle interrupt stuff and pause parallel sequences
                    if (interrupt == null)
                    {
                        // An interrupt on top keeps interruptable parallel sequences paused;
                        // otherwise they resume once the stack moves on.
                        ResumePausedParallelSequences();
                    }
                }

                // Only the top sequence advances; everything beneath waits until it is popped.
                SequenceStack[0].OnUpdate();
            }
            
            // update parallel sequences
            for (int index = ParallelStack.Count - 1; index >= 0; --index)
            {
                if (ParallelStack[index].IsComplete)
                {
                    IStackSequence complete = ParallelStack[index];
                    Combat.MessageCenter.PublishMessage(new SequenceCompleteMessage(complete));
                    ParallelStack.RemoveAt(index);
                    complete.OnComplete();
                }
            }

            // Runs after the removal pass, so only live parallel sequences update; with an
            // interrupt on top, interruptable ones are skipped entirely, not just paused.
            for (int index = 0; index < ParallelStack.Count; index++) {
                // if we're interruptable, don't update the rest of the parallel stack
                if (interrupt == null || !ParallelStack[index].IsParallelInterruptable) {
                    ParallelStack[index].OnUpdate();
                }
            }
        }

        /// <summary>
        /// Empties all lists without notifying any sequence; the debug property is the same list as
        /// SequenceStack.
        /// </summary>
        public void Clear()
        {
            SequenceStack.Clear();
            DEBUG_SequenceStack.Clear();
            ParallelStack.Clear();
            CompletedSequences.Clear();
        }

        public void DEBUG_updateTimeMultiplier(float multiplier)
        {
            this.DEBUG_TimeMultiplier = multiplier;
        }

        /// <summary>
        /// Scans from the end for the first completed sequence marked valid, removes it and every
        /// entry whose RootSequenceGUID equals its GUID, then stops; unvalidated entries stay for
        /// possible rejection.
        /// </summary>
        private void UpdateCompletedList()
        {
            //Clean up after saving/loading
            for (int i = CompletedSequences.Count - 1; i >= 0; --i)
            {
                if (CompletedSequences[i].IsValid)
                {
                    int guid = CompletedSequences[i].SequenceGUID;
                    CompletedSequences.RemoveAt(i);

                    //Remove this & all child sequences from the complete list
                    for (int x = CompletedSequences.Count - 1; x >= 0; --x)
                    {
                        if (CompletedSequences[x].RootSequenceGUID == guid)
                        {
                            CompletedSequences.RemoveAt(x);
                        }
                    }

                    //Just remove one at a time to verify parent/child/multisequences as we go and remove as necessary, and not all at once
                    return;
                }
            }
        }

        /// <summary>
        /// At most one interrupt phase per team; a second request for the same team is ignored.
        /// </summary>
        public void InsertInterruptPhase(string teamGuid, int messageIndex)
        {
            // check for an existing one
            InterruptPhaseSequence f = GetInterruptPhaseForTeam(teamGuid);
            if (f != null)
            {
                return;
            }

            // Placed just below the topmost OrderSequence, or MultiSequence holding one, so the
            // phase starts once that order finishes; with no order it goes on top. It is inserted
            // directly, so OnAdded and OnSuspend are not called here.
            f = new InterruptPhaseSequence(Combat, teamGuid, messageIndex);

            for (int j = 0; j < SequenceStack.Count; j++)
            {
                MultiSequence ms = SequenceStack[j] as MultiSequence;
                if (ms != null)
                {
                    for (int k = 0; k < ms.childSequences.Count; k++)
                    {
                        if (ms.childSequences[k] is OrderSequence)
                        {
                            // j+1 is one step toward the bottom, i.e. beneath the order, since
                            // index 0 is the top.
                            SequenceStack.Insert(j + 1, f);
                            return;
                        }
                    }
                }

                if (SequenceStack[j] is OrderSequence)
                {
                    SequenceStack.Insert(j + 1, f);
                    return;
                }
            }

            SequenceStack.Insert(0, f);
        }

        /*************************
		 * Getters
		 *************************/
        
        private InterruptPhaseSequence GetInterruptPhaseForTeam(string teamGuid)
        {
            // Top-down search; returns the first phase whose team GUID matches, or null.
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                InterruptPhaseSequence f = SequenceStack[i] as InterruptPhaseSequence;
                if (f != null && f.teamGuid == teamGuid)
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the topmost attack sequence directly on the stack; attacks nested in a
        /// MultiSequence are not found.
        /// </summary>
        public AttackStackSequence GetAnyAttackSequence()
        {
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                AttackStackSequence attack = SequenceStack[i] as AttackStackSequence;
                if (attack != null)
                {
                    return attack;
                }
            }
            return null;
        }

        /// <summary>
        /// For each entry from the top, melee is tested before DFA; the first match of either kind
        /// is returned.
        /// </summary>
        public IStackSequence GetAnyMeleeSequence()
        {
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                MechMeleeSequence melee = SequenceStack[i] as MechMeleeSequence;
                if (melee != null)
                {
                    return melee;
                }
                MechDFASequence dfa = SequenceStack[i] as MechDFASequence;
                if (dfa != null)
                {
                    return dfa;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the topmost MultiSequence still flagged to accept children, used to group
        /// non-interleaved child sequences.
        /// </summary>
        public MultiSequence GetAnyParentableMultiSequence()
        {
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                MultiSequence multiSequence = SequenceStack[i] as MultiSequence;
                if (multiSequence != null && multiSequence.acceptsChildren)
                {
                    return multiSequence;
                }
            }
            return null;
        }

        /// <summary>
        /// Checks each stack entry from the top; with includeNonInterleaved a MultiSequence's
        /// children are searched before moving deeper, and the first order found is returned.
        /// </summary>
        public OrderSequence GetAnyOrderSequence(bool includeNonInterleaved = false)
        {
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                tempOrders = SequenceStack[i] as OrderSequence;
                if (tempOrders != null)
                {
                    return tempOrders;
                }

                if (includeNonInterleaved)
                {
                    tempMSeq = SequenceStack[i] as MultiSequence;
                    if (tempMSeq != null)
                    {
                        for (int j = 0; j < tempMSeq.childSequences.Count; j++)
                        {
                            tempOrders = tempMSeq.childSequences[j] as OrderSequence;
                            if (tempOrders != null)
                            {
                                return tempOrders;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the other getters this collects every match; a direct order owned by someone else
        /// still gets its MultiSequence check, which finds nothing since it isn't one.
        /// </summary>
        public List<OrderSequence> GetOrderSequencesForOwningActor(AbstractActor actor)
        {
            List<OrderSequence> sequences = new List<OrderSequence>();
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                tempOrders = SequenceStack[i] as OrderSequence;
                if (tempOrders != null && tempOrders.owningActor == actor)
                {
                    sequences.Add(tempOrders);
                }
                else
                {
                    tempMSeq = SequenceStack[i] as MultiSequence;
                    if (tempMSeq != null)
                    {
                        for (int j = 0; j < tempMSeq.childSequences.Count; j++)
                        {
                            tempOrders = tempMSeq.childSequences[j] as OrderSequence;
                            if (tempOrders != null && tempOrders.owningActor == actor)
                            {
                                sequences.Add(tempOrders);
                            }
                        }
                    }
                }
            }
            return sequences;
        }

        /// <summary>
        /// Searches direct entries and MultiSequence children alike, returning the topmost movement
        /// owned by the actor.
        /// </summary>
        public ActorMovementSequence GetMoveSequenceForActor(AbstractActor actor)
        {
            ActorMovementSequence moveSequence = null;
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                moveSequence = SequenceStack[i] as ActorMovementSequence;
                if (moveSequence != null && moveSequence.owningActor == actor)
                {
                    return moveSequence;
                }

                tempMSeq = SequenceStack[i] as MultiSequence;
                if (tempMSeq != null)
                {
                    for (int j = 0; j < tempMSeq.childSequences.Count; j++)
                    {
                        moveSequence = tempMSeq.childSequences[j] as ActorMovementSequence;
                        if (moveSequence != null && moveSequence.owningActor == actor)
                        {
                            return moveSequence;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Only the parallel list is searched, in insertion order; compare GetCameraSequence, which
        /// prefers the stack top.
        /// </summary>
        public CameraSequence FindCameraInParallelStack()
        {
            for (int i = 0; i < ParallelStack.Count; i++)
            {
                CameraSequence camera = ParallelStack[i] as CameraSequence;
                if (camera != null)
                {
                    return camera;
                }
            }
            return null;
        }

        /// <summary>
        /// Index 0 is the top; null when the stack is empty.
        /// </summary>
        public IStackSequence TopSequence { get { return (SequenceStack.Count > 0) ? SequenceStack[0] : null; } }

        /// <summary>
        /// Every stack entry must allow ending; an empty stack allows it, and the loop stops at the
        /// first refusal.
        /// </summary>
        public bool CanEndMission()
        {
            bool canEnd = true;
            for (int i = 0; i < SequenceStack.Count; i++)
            {
                canEnd = SequenceStack[i].CanEndMission();
                if (!canEnd)
                {
                    break;
                }
            }

            return canEnd;
        }

        /// <summary>
        /// Prefers a camera on the stack top; otherwise scans the parallel list from newest to
        /// oldest. The loop's step expression does the lookup then decrements, so the body is empty
        /// and the loop stops when a camera is found or i drops below 0.
        /// </summary>
        public CameraSequence GetCameraSequence()
        {
            CameraSequence camera = GetCameraSequence(TopSequence);

            for (int i = ParallelStack.Count - 1; camera == null && i >= 0; camera = GetCameraSequence(ParallelStack[i]), --i)
            {
                //Nothing needed here, just iterate backwards looking for a camera sequence in the parallel stack
            }

            return camera;
        }

        /// <summary>
        /// Returns the sequence itself if it is a camera, else a MultiSequence's camera; anything
        /// else or null gives null.
        /// </summary>
        protected CameraSequence GetCameraSequence(IStackSequence stackSequence)
        {
            CameraSequence camera = null;

            if (stackSequence != null)
            {
                //See if we're the camera at the top of the stack, or a MultiSequence containing one.
                camera = stackSequence as CameraSequence;
                if (camera == null)
                {
                    MultiSequence multi = stackSequence as MultiSequence;

                    if (multi != null)
                    {
                        camera = multi.cameraSequence;
                    }
                }
            }

            return camera;
        }


        /*************************
		 * Callbacks
		 *************************/

        private void AddStackSequence(MessageCenterMessage message)
        {
            // Routes single-sequence messages into the shared placement logic with the message's
            // index.
            AddSequenceToStackMessage msg = message as AddSequenceToStackMessage;
            IStackSequence stackSequence = msg.sequence;

            AddStackSequence(stackSequence, msg.messageIndex);
        }

        /// <summary>
        /// Each entry keeps its own MessageIndex, and entries are added in array order, so a later
        /// one can nest under or cover an earlier one.
        /// </summary>
        private void AddStackSequenceList(MessageCenterMessage message)
        {
            AddSequenceListToStackMessage msg = message as AddSequenceListToStackMessage;

            for (int index = 0; index < msg.sequences.Length; ++index)
            {
                AddStackSequence(msg.sequences[index], msg.sequences[index].MessageIndex);
            }
        }

        /// <summary>
        /// Placement order: non-interleaved child-capable sequences go into a shared MultiSequence;
        /// next, a sequence whose DesiredParentType is the top's type or a subtype of it becomes
        /// the top's child; next, a sequence matching the top's exact type joins it if the top
        /// auto-combines; otherwise it is pushed normally.
        /// </summary>
        private void AddStackSequence(IStackSequence sequence, int messageIndex)
        {
            if (!Combat.TurnDirector.IsInterleaved && sequence.IsValidMultiSequenceChild)
            {
                AddChildStackSequence(sequence, messageIndex);
            }
            else
            {
                if (TopSequence != null &&
                    sequence.DesiredParentType != null &&
                    TopSequence.GetType().IsAssignableFrom(sequence.DesiredParentType))
                {
                    MultiSequence seq = TopSequence as MultiSequence;
                    if (seq != null)
                    {
                        seq.AddChildSequence(sequence, messageIndex);
                    }
                    else
                    {
                        // The top matched the wanted parent type but can't hold children, so the
                        // sequence is pushed on its own instead of being lost.
                        logger.LogWarning($"Stackmanager: attempted to add {sequence.GetType()} as child of DesiredParentType {TopSequence.GetType()} but failed; adding as normal sequence");
                        AddNormalStackSequence(sequence, messageIndex);
                    }
                }
                else if (TopSequence != null &&
                    TopSequence.AutoCombineSameType &&
                    TopSequence.GetType() == sequence.GetType())
                {
                    MultiSequence seq = TopSequence as MultiSequence;
                    if (seq != null)
                    {
                        seq.AddChildSequence(sequence, messageIndex);
                    }
                    else
                    {
                        logger.LogWarning($"Stackmanager: attempted to auto-combine {sequence.GetType()} but failed; adding as normal sequence");
                        AddNormalStackSequence(sequence, messageIndex);
                    }
                }
                else
                {
                    AddNormalStackSequence(sequence, messageIndex);
                }
            }
        }

        /// <summary>
        /// Reuses the topmost MultiSequence that accepts children, or pushes a new one with the
        /// same message index so undo can remove it together with its first child.
        /// </summary>
        private void AddChildStackSequence(IStackSequence sequence, int messageIndex)
        {
            MultiSequence f = GetAnyParentableMultiSequence();
            if (f == null)
            {
                f = new MultiSequence(Combat);
                f.acceptsChildren = true;
                AddNormalStackSequence(f, messageIndex);
            }
            f.AddChildSequence(sequence, messageIndex);
        }

        /// <summary>
        /// Sets the message index used by rejection, then either hands the sequence to an interrupt
        /// on top or suspends the current top and pushes the new one.
        /// </summary>
        private void AddNormalStackSequence(IStackSequence sequence, int messageIndex)
        {
            sequence.MessageIndex = messageIndex;
            InterruptSequence interrupt = sequence as InterruptSequence;

            if (SequenceStack.Count > 0)
            {
                // Skip suspend for child sequences of interrupts
                InterruptSequence parent = SequenceStack[0] as InterruptSequence;
                // Non-interrupt sequences arriving while an interrupt is on top are queued by the
                // interrupt instead of covering it; OnAdded is not called here.
                if (parent != null && interrupt == null)
                {
                    parent.AddStackSequenceToPending(sequence);
                    return;
                }
                // call OnSuspend
                SequenceStack[0].OnSuspend();
            }

            // parallel sequence handling
            if (interrupt != null)
            {
                // A new interrupt pauses interruptable parallel work and cancels every cancelable
                // sequence on both lists, including the one just suspended.
                PauseInterruptableSequences();
                StopCancelableSequences();
            }

            // add to top of stack
            SequenceStack.Insert(0, sequence);

            // call OnAdded
            sequence.OnAdded();
        }

        /// <summary>
        /// Returns the first async dialog in the parallel list, or null; it also forces normal
        /// speed in GetProgressiveDeltaTime.
        /// </summary>
        public AsyncDialogSequence GetAsyncDialogSequence()
        {
            for (int i = 0; i < ParallelStack.Count; i++)
            {
                if (ParallelStack[i] is AsyncDialogSequence)
                {
                    // ParallelStack[i] should be of type AsyncDialogSequence
                    return ParallelStack[i] as AsyncDialogSequence;
                }
            }

            return null;
        }

        private void AddParallelSequence(MessageCenterMessage message)
        {
            AddParallelSequenceToStackMessage msg = message as AddParallelSequenceToStackMessage;
            IStackSequence sequence = msg.sequence;

            // Only one async dialog should run at a time, so the existing one is canceled before
            // the new one is added; cancellation does not remove it from the list here.
            if (sequence is AsyncDialogSequence)
            {
                AsyncDialogSequence seq = GetAsyncDialogSequence();
                if (seq != null)
                {
                    seq.OnCanceled();
                }
            }

            sequence.MessageIndex = msg.messageIndex;
            ParallelStack.Add(sequence);
            sequence.OnAdded();
        }

        /// <summary>
        /// Paired with ResumePausedParallelSequences, which Update calls once the stack no longer
        /// has an interrupt on top.
        /// </summary>
        private void PauseInterruptableSequences()
        {
            for (int index = 0; index < ParallelStack.Count; ++index)
            {
                if (ParallelStack[index].IsParallelInterruptable)
                {
                    ParallelStack[index].OnSuspend();
                }
            }
        }

        private void ResumePausedParallelSequences()
        {
            for (int index = 0; index < ParallelStack.Count; ++index)
            {
                // Only interruptable sequences that are actually paused are resumed, so ones
                // paused for other reasons but not interruptable stay paused.
                if (ParallelStack[index].IsParallelInterruptable && ParallelStack[index].IsPaused)
                {
                    ParallelStack[index].OnResume();
                }
            }
        }

        /// <summary>
        /// Cancels on both lists; entries are not removed here and are expected to leave through
        /// the normal IsComplete path in Update.
        /// </summary>
        private void StopCancelableSequences()
        {
            for (int index = 0; index < SequenceStack.Count; ++index)
            {
                if (SequenceStack[index].IsCancelable)
                {
                    SequenceStack[index].OnCanceled();
                }
            }

            for (int index = 0; index < ParallelStack.Count; ++index)
            {
                if (ParallelStack[index].IsCancelable)
                {
                    ParallelStack[index].OnCanceled();
                }
            }
        }



        /*************************
		 * Private Stuff
		 *************************/

        public IStackSequence FindStackSequence(int guid)
        {
            //Try to find the object in the completed list first
            for (int index = 0; index < CompletedSequences.Count; ++index)
            {
                // Completed sequences are searched before the live stack; the parallel list is
                // never searched, so parallel sequences can't be approved or rejected by GUID.
                if (CompletedSequences[index].SequenceGUID == guid)
                {
                    return CompletedSequences[index];
                }
            }

            for (int index = 0; index < SequenceStack.Count; ++index)
            {
                if (SequenceStack[index].SequenceGUID == guid)
                {
                    return SequenceStack[index];
                }
            }

            return null;
        }

        /// <summary>
        /// Removes a sequence by GUID from whichever list holds it; removing the top resumes the
        /// next one if it was paused, without calling OnComplete or OnUndo.
        /// </summary>
        private bool RemoveStackSequence(int guid)
        {
            IStackSequence sequence = FindStackSequence(guid);

            if (sequence != null)
            {
                if (SequenceStack.Contains(sequence))
                {
                    //When removing the top, the next sequence may need to be resumed
                    if (SequenceStack.IndexOf(sequence) == 0)
                    {
                        if (SequenceStack.Count > 1 && SequenceStack[1].IsPaused)
                        {
                            SequenceStack[1].OnResume();
                        }
                    }
                    return SequenceStack.Remove(sequence);
                }
                else if (CompletedSequences.Contains(sequence))
                {
                    return CompletedSequences.Remove(sequence);
                }
            }

            return false;
        }

        /// <summary>
        /// Rejection is by time: the found sequence's message index becomes the cutoff, so it and
        /// everything stamped later are undone.
        /// </summary>
        public bool RejectStackSequence(int guid)
        {
            IStackSequence sequence = FindStackSequence(guid);

            if (sequence != null)
            {
                int timeStamp = sequence.MessageIndex;
                RejectAllSequencesNewerThan(timeStamp);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Cutoff is inclusive; both lists are walked back to front so RemoveAt doesn't skip
        /// entries. Example: stack indices [12 top, 9, 5] rejected at 9 undoes 12 and 9, then 5
        /// becomes the top and is resumed if paused.
        /// </summary>
        private void RejectAllSequencesNewerThan(int timeStamp)
        {
            for (int index = CompletedSequences.Count - 1; index >= 0; --index)
            {
                if (CompletedSequences[index].MessageIndex >= timeStamp)
                {
                    CompletedSequences[index].OnUndo();
                    CompletedSequences.RemoveAt(index);
                }
            }

            for (int index = SequenceStack.Count - 1; index >= 0; --index)
            {
                if (SequenceStack[index].MessageIndex >= timeStamp)
                {
                    SequenceStack[index].OnUndo();
                    SequenceStack.RemoveAt(index);

                    //When undoing the top, the next sequence may need to be resumed
                    if (index == 0)
                    {
                        if (SequenceStack.Count > 0 && SequenceStack[0].IsPaused)
                        {
                            SequenceStack[0].OnResume();
                        }
                    }
                }
            }

            // Recorded messages from the same cutoff are undone too, keeping the log in step with
            // the stack.
            Combat.MessageRecorder.UndoMessagesNewerThan(timeStamp);
        }

        /// <summary>
        /// Marks the sequence valid; if it is in the completed list, later Updates purge it and its
        /// children through UpdateCompletedList.
        /// </summary>
        public bool ApproveStackSequence(int guid)
        {
            IStackSequence sequence = FindStackSequence(guid);

            if (sequence != null)
            {
                sequence.IsValid = true;
                return true;
            }

            return false;
        }
    }
}
