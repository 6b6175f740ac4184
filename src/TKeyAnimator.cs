/*
 * A serializable holder for a single move animation object.
 */
using UnityEngine;

[System.Serializable]
public struct TKeyAnimator
{
    public GameObject move;
}
