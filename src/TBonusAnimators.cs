/*
 * Serializable bonus animation objects: one move object and an explosion array.
 */
using UnityEngine;

[System.Serializable]
public struct TBonusAnimators
{
    public GameObject move;
    public GameObject[] explosion;
}
