/*
 * Serializable move and match animation objects for one figure part.
 */
using UnityEngine;

[System.Serializable]
public struct TFigurePartAnimator
{
    public GameObject move;
    public GameObject match;
}
