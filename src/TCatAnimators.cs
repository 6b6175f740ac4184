/*
 * Serializable cat animation objects: match, drop and an array of move objects.
 */
using UnityEngine;

[System.Serializable]
public struct TCatAnimators
{
    public GameObject match;
    public GameObject[] move;
    public GameObject drop;
}
