/*
 * Level task kinds, numbered from 0 for Moves to 13 for DontMatchCats.
 */
using UnityEngine;

public enum TTaskName
{
    Moves,
    NoNewObjects,
    BirdsFlyAway,
    DestroyWalls,
    BoundedBirds,
    MatchCats,
    NoBonuses,
    ClearField,
    Crows,
    OnlyMatch3,
    OnlyMatch4,
    NoJumpCats,
    FigureMoves,
    DontMatchCats,
}
