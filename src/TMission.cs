/*
 * Mission kinds, numbered from 0 for EnergyBlocks to 7 for Boss.
 */
using UnityEngine;

public enum TMission
{
    EnergyBlocks,
    Nestlings,
    SeaNestlings,
    Fire,
    Figure,
    Boxes,
    Snowman,
    Boss,
}
