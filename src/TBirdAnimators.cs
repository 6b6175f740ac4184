/*
 * A serializable set of bird animation objects, single ones plus move and matchCat arrays.
 */
using UnityEngine;

[System.Serializable]
public struct TBirdAnimators
{
    public GameObject chosen;
    public GameObject fly;
    public GameObject egg;
    public GameObject growup;
    public GameObject[] move;
    public GameObject[] matchCat;
}
