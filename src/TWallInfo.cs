/*
 * Serializable wall data: an Animator array and an array of explosion objects.
 */
using UnityEngine;

[System.Serializable]
public struct TWallInfo
{
    public Animator[] pWallAnimator;
    public GameObject[] pWallExplosion;
}
