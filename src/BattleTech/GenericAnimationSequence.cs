/*
 * Holds its place on the sequence stack until an outside caller sets AnimationComplete. It has no
 * timer or update logic of its own, so completion depends wholly on that flag. It never lets the
 * mission end while present, is not saved, and matches only itself in Contains.
 */
namespace BattleTech
{
    using ZENVORIA.Collections;
    using ZENVORIA.Util;

    public class GenericAnimationSequence : MultiSequence
    {
        /// <summary>
        /// Setting this to true makes IsComplete report true.
        /// </summary>
        public bool AnimationComplete { get; set; }

        public GenericAnimationSequence(CombatGameState combat)
            : base(combat)
        {
            AnimationComplete = false;
        }

        private void UpdateTransform(float timeLeft, float rotLerp)
        {
        }

        #region ISequence
        public override bool IsValidMultiSequenceChild
        {
            get
            {
                return false;
            }
        }

        public override bool AutoCombineSameType
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Returning null here sets no required parent type.
        /// </summary>
        public override System.Type DesiredParentType
        {
            get
            {
                return null;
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
        /// Always false, so this sequence never allows the mission to end.
        /// </summary>
        public override bool CanEndMission()
        {
            return false;
        }

        public override bool Contains(IStackSequence sequence)
        {
            return this == sequence;
        }

        public override bool IsComplete
        {
            get
            {
                return AnimationComplete;
            }
        }
        #endregion

        #region IStackSequence
        public override int Size()
        {
            return 0;
        }
        public override bool ShouldSave()
        {
            // Not saved; an unfinished animation wait is not restored on load.
            return false;
        }
        public override void Save(SerializationStream stream)
        {
        }
        public override void Load(SerializationStream stream)
        {
        }
        public override void LoadComplete()
        {
        }
        #endregion
    }
}
