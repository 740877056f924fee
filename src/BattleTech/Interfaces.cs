/*
 * Declares contracts with no implementation: a stack sequence that is saveable and undoable and
 * exposes lifecycle callbacks and state flags, a time source, a tooltip item fetcher keyed by
 * string id, an undo hook, and a validator that reports its result as text.
 */
using System;

namespace BattleTech
{
    public interface IStackSequence : ZENVORIA.Util.ISaveable, IUndoable
    {
        int SequenceGUID { get; set; }

        int MessageIndex { get; set; }

        void OnAdded();

        void OnUpdate();

        void OnSuspend();

        void OnResume();

        void OnComplete();

        void OnCanceled();

        SequenceFinished CompletedCallback { get; set; }

        int RootSequenceGUID { get; set; }

        bool IsComplete { get; }

        bool IsValid { get; set; }

        bool IsPaused { get; set; }

        bool IsValidMultiSequenceChild { get; }

        Type DesiredParentType { get; }

        bool AutoCombineSameType { get; }

        bool IsParallelInterruptable { get; }

        bool IsCancelable { get; }

        bool Contains(IStackSequence sequence);

        bool CanEndMission();
    }

    public interface ITimeProvider
    {
        float Time { get; }

        float DeltaTime { get; }
    }

    public interface IToolTipStructFetcher<DataStructType>
    {
        DataStructType GetItem(string id, bool showMissingTags);
    }

    public interface IUndoable
    {
        void OnUndo();
    }

    public interface IValidator
    {
        bool Validate();

        string ReportValidation(string prefix = "", string tabs = "");
    }

    /// <summary>
    /// Takes no arguments and returns nothing; IStackSequence holds one through CompletedCallback.
    /// </summary>
    public delegate void SequenceFinished();
}
