namespace BattleTech.UI
{
    /// <summary>
    /// A UI element that can take the data of a dragged handle when it is released over it.
    /// </summary>
    public interface IDragDropZone
    {
        void ReceiveDropHandle(object data);

        bool ValidDropZone();
    }
}
