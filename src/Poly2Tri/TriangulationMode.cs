/*
 * Triangulation mode choices, with Unconstrained as the zero default.
 */
namespace Poly2Tri
{
    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon
    }
}
