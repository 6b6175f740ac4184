/*
 * A serializable holder for a nestling's match animation object.
 */
using UnityEngine;

[System.Serializable]
public struct TNestlingAnimator
{
    public GameObject match;
}
