/*
 * A serializable drop target: a flag plus integer x and y coordinates.
 */
using UnityEngine;

[System.Serializable]
public struct TDropPosition
{
    public bool dropAtPos;
    public int x;
    public int y;
}
