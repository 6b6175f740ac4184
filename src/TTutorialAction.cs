/*
 * Tutorial action kinds, numbered from 0 for Click to 8 for PopupOpened.
 */
using UnityEngine;

public enum TTutorialAction
{
    Click,
    LevelClick,
    LevelOver,
    MovePathEnd,
    CatFlyOut,
    MapLevelClick,
    ButtonClick,
    LiftMoved,
    PopupOpened,
}
