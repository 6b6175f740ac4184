namespace Poly2Tri
{
    /// <summary>
    /// DTSweep is the only named member, and the default value zero maps to it.
    /// </summary>
    public enum TriangulationAlgorithm
    {
        DTSweep
    }
}
