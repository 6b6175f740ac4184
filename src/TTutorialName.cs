/*
 * Tutorial names numbered from Map at 0 to TaskHint0 at 27. The list is not grouped by topic, so
 * the cat tutorials sit at 2, 13, 15, 16 and 18, and inserting a member shifts every later value.
 */
using UnityEngine;

public enum TTutorialName
{
    Map,
    Match,
    Cat2,
    Bubble,
    Keys,
    KeysColor,
    Chains,
    Lifts,
    Figure,
    Boxes,
    WallsAndBomba,
    Arrows,
    Fireworks,
    Cat4,
    Chainlightning,
    Cat5,
    Cat3,
    SeaNestlings,
    Cat1,
    Fire,
    Paint,
    Snow,
    Crows,
    BoundedCrows,
    Gates,
    Boss,
    Logic,
    TaskHint0
}
