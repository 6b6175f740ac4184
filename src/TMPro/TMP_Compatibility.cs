/*
 * A static holder for an anchor position enum: nine grid positions from TopLeft at 0 to
 * BottomRight at 8, then BaseLine at 9.
 */
using UnityEngine;

namespace TMPro
{
    public static class TMP_Compatibility
    {
        #region Enumerations
        
        public enum AnchorPositions { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight, BaseLine };
        #endregion
    }
}
