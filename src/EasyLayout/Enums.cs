using System;

namespace EasyLayout
{
    [Flags]
    public enum ChildrenSize
    {
        /// <summary>
        /// DoNothing is 0, the default, so an unset field leaves child sizes alone.
        /// </summary>
        DoNothing,
        /// <summary>
        /// Calls LayoutElement.SetLayouInput
        /// </summary>
        SetPreferred,
        /// <summary>
        /// Preferred sizes are adjusted first, if there is still extra space:
        /// The smallest of preferred and flexible size is set to its max.
        /// (Including Preferred or Flexible size) 
        /// </summary>
        SetMaxFromPreferred,
        /// <summary>
        /// Flexible sizes are first blown up according to their flexible value,
        /// then preferred sizes are adjusted to grow until they are filling the container
        /// </summary>
        FitContainer,
        /// <summary>
        /// FitContainer must be enabled on all kinds of children size.
        /// Additionally, when dimensions overflow: Preferred sizes are
        /// adjusted to shrink based on their SHRINK VALUE
        /// </summary>
        ShrinkOnOverflow
    }

    public enum CompactConstraints
    {
        /// <summary>
        /// Flexible is 0, so an unset constraint falls back to it.
        /// </summary>
        Flexible,
        /// <summary>
        /// If you have two components with 10 width and 10 height,
        /// and you have a container with 20 width, each spot should
        /// have a width of 10.
        ///
        /// If you want the first component to have a width of 30,
        /// than it will take 30 and the next component 30, giving you
        /// a total width (not including paddings and spacings!) of 60,
        /// but only 20 is from the container -> 40 will overflow.
        ///
        /// Whatever you do, the first containing child will always have 
        /// a width of 30, overflowing the container.
        /// 
        /// Sometimes you want a caontainer to be full, because that helps
        /// to know which amount of components fits into your container.
        /// Therefore you can check *WidthsFitContainer*. false describes
        /// at least one full overflow STARTING from the LEFT.
        /// 
        /// </summary>
        MaxColumnCount,
        /// <summary>
        /// This is the row counterpart of MaxColumnCount.
        /// </summary>
        MaxRowCount,
    }
    public enum GridConstraints
    {
        /// <summary>
        /// Flexible is again 0, the default; the other two name a fixed column or row count.
        /// </summary>
        Flexible,
        FixedColumnCount,
        FixedRowCount,
    }

    [Flags]
    public enum HorizontalAligns
    {
        /// <summary>
        /// Left is 0, so an unset alignment reads as Left.
        /// </summary>
        Left,
        Center,
        Right
    }
    [Flags]
    public enum InnerAligns
    {
        /// <summary>
        /// Top is 0, so an unset alignment reads as Top.
        /// </summary>
        Top,
        Middle,
        Bottom
    }
    [Flags]
    public enum LayoutTypes
    {
        /// <summary>
        /// Compact is 0, so an unset layout type reads as Compact.
        /// </summary>
        Compact,
        Grid
    }

    [Flags]
    public enum Stackings
    {
        /// <summary>
        /// Horizontal is 0, so an unset stacking reads as Horizontal.
        /// </summary>
        Horizontal,
        Vertical
    }
}
