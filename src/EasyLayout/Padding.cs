/*
 * Holds four float insets (left, right, top and bottom) as a serializable struct so Unity can save
 * it in a field; ToString lists all four by name.
 */
using UnityEngine;
using System;

namespace EasyLayout
{
    [Serializable]
    public struct Padding
    {
        [SerializeField]
        public float Left;

        [SerializeField]
        public float Right;

        [SerializeField]
        public float Top;

        [SerializeField]
        public float Bottom;

        /// <summary>
        /// Arguments come horizontal first: left, right, then top, bottom.
        /// </summary>
        public Padding(float left, float right, float top, float bottom)
        {
            this.Left = left;
            this.Right = right;
            this.Top = top;
            this.Bottom = bottom;
        }

        public override string ToString()
        {
            return string.Format("Padding(left: {0}, right: {1}, top: {2}, bottom: {3})", this.Left, this.Right, this.Top, this.Bottom);
        }
    }
}
