/*
 * Two story kinds, with Intro as the zero default.
 */
using UnityEngine;

[System.Serializable]
public enum TStoryKind
{
    Intro,
    Outro,
}
