/*
 * Serializable move and match animation objects for a shovel.
 */
using UnityEngine;

[System.Serializable]
public struct TShovelAnimator
{
    public GameObject move;
    public GameObject match;
}
