/*
 * Score amounts stored as enum values, so a cast gives the points; for example
 * (int)TScore.complete_quest is 200. Some members share a value, such as cat_3 and boss_attack at
 * 135, so ToString on that value may give either name.
 */
using UnityEngine;

public enum TScore
{
    bird_match = 15,
    bird_unbound = 30,
    complete_quest = 200,
    bird_unchained_nestling = 100,
    bird_bomb = 50,
    bird_fireworks = 55,
    bird_chainlightning = 60,
    bird_paint = 65,
    bird_paint_drop = 25,
    wall_destroy = 70,
    wall_unbound = 35,
    boss_attack = 135,
    cat_1 = 195,
    cat_2 = 70,
    cat_3 = 135,
    cat_4 = 80,
    cat_5 = 90,
}
