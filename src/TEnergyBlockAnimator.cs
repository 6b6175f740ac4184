/*
 * Serializable chosen, move and match animation objects for an energy block.
 */
using UnityEngine;

[System.Serializable]
public struct TEnergyBlockAnimator
{
    public GameObject chosen;
    public GameObject move;
    public GameObject match;
}
