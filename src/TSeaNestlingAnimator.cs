/*
 * Serializable match and lifebuoy move animation objects for a sea nestling.
 */
using UnityEngine;

[System.Serializable]
public struct TSeaNestlingAnimator
{
    public GameObject match;
    public GameObject move_lifebuoy;
}
