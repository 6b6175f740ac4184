/*
 * A serializable snowball holder with an array of move animation objects.
 */
using UnityEngine;

[System.Serializable]
public struct TSnowBallAnimator
{
    public GameObject[] move;
}
