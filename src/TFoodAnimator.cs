/*
 * A serializable holder for one move animation object.
 */
using UnityEngine;

[System.Serializable]
public struct TFoodAnimator
{
    public GameObject move;
}
