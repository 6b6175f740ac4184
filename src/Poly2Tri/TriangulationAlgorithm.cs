namespace Poly2Tri
{
    public enum TriangulationAlgorithm
    {
        /// <summary>
        /// The only named member, and the default value zero maps to it.
        /// </summary>
        DTSweep
    }
}
