/*
 * Two event states for distance transform computation, Processing at 0 and Completed at 1.
 */
using UnityEngine;



namespace TMPro
{
    public enum Compute_DistanceTransform_EventTypes { Processing, Completed }
}
