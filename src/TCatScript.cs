/*
 * Cat trigger conditions and events as enums. TCatEvent puts Null at zero, so an unset value means
 * no event. DEPRECATED_Quest_objects_less_then still holds value 2.
 */
using UnityEngine;

public enum TCatCondition
{
    Start_level,
    Less_then,
    DEPRECATED_Quest_objects_less_then,
    Wall_and_bombs_less_then,
    Bombs_less_then,
    Fireworks_less_then,
    Chainlightnings_less_then,
    Paints_less_then,
    Hamburgers_less_then
}

public enum TCatEvent
{
    Null,
    Drop_key,
    Drop_bonus,
    Drop_energy_block,
    Drop_life_buoy,
    Drop_extinguisher,
    Drop_shovel,
    Drop_whiskx,
    Drop_snowball
}
