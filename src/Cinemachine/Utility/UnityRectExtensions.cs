/*
 * Rect helper that grows a rectangle outward on every side.
 */
using UnityEngine;

namespace Cinemachine.Utility
{
    public static class UnityRectExtensions
    {
        /// <summary>
        /// Inflate Rect
        /// </summary>
        public static Rect Inflated(this Rect r, Vector2 delta)
        {
            // For example, x 0 and width 4 with delta.x 1 give x -1 and width 6.
            return new Rect(
                r.xMin - delta.x, r.yMin - delta.y, r.width + delta.x * 2, r.height + delta.y * 2);
        }

    }
}
