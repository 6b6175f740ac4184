/*
 * A serializable holder for an array of medal sprites.
 */
using UnityEngine;

[System.Serializable]
public struct TAwardIconSprite
{
    public Sprite[] medals;
}
