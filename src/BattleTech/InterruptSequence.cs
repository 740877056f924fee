using System.Collections.Generic;

namespace BattleTech
{
    /// <summary>
    /// A sequence that interrupts the stack (dialogue, camera focus, mission end). While one is on top, StackManager
    /// hands it any ordinary sequence added to the stack instead of suspending it, and the interrupt runs those as its
    /// own children.
    /// </summary>
    public abstract class InterruptSequence : MultiSequence
    {
        protected InterruptSequence(CombatGameState Combat) : base(Combat)
        {
        }

        public void AddStackSequenceToPending(IStackSequence sequence)
        {
            if (!childSequences.Contains(sequence))
            {
                AddChildSequence(sequence, sequence.MessageIndex);
            }
        }
    }
}
