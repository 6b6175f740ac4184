/*
 * A serializable figure animation made of an array of TFigurePartAnimator entries.
 */
using UnityEngine;

[System.Serializable]
public struct TFigureAnimator
{
    public TFigurePartAnimator[] parts;
}
