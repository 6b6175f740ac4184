namespace Poly2Tri
{
    public enum TriangulationMode
    {
        /// <summary>
        /// Unconstrained is zero, the default mode for an unset field.
        /// </summary>
        Unconstrained,
        Constrained,
        Polygon
    }
}
