namespace Poly2Tri
{
    public enum Orientation
    {
        /// <summary>
        /// CW is zero, and Collinear marks points lying on one line.
        /// </summary>
        CW,
        CCW,
        Collinear
    }
}
