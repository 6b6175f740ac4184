/*
 * Keeps the boss's health in s_Player.boss_health and shows it in the task display, except in
 * level-edit mode. Each Feed lowers the health and plays the boss match animation. Animation
 * events then play the sleep animation once health is at or below 0, and open the result message.
 */
using UnityEngine;

public class s_Boss : MonoBehaviour {


    public Animator anim;
    public int health = 1;


    void Start() {

        if (s_Common.editLevelMode) {
            return;
        }

        s_Game.instance.bossInstance = this;
        s_Player.boss_health = health;
        s_Game.instance.sGameGui.UpdateTask0Value(s_Player.boss_health);
    }


    public void Feed() {

        s_Player.boss_health--;
        s_Game_GUI.instance.UpdateTask0Value(s_Player.boss_health);
        
        anim.Play("cat_boss_match_0");

        s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_boss,
            s_Audio.instance.clips.clip_boss[0]);

    }

    public void MiddleEvent() {
    }


    public void FinishEvent() {

        // Only the feed that brings health to 0 or below turns the match animation's end into the
        // sleep animation.
        if (s_Player.boss_health <= 0) {

            anim.Play("cat_boss_sleep_0");

            s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_boss,
                s_Audio.instance.clips.clip_boss[1]);

        }

    }

    public void FinishAsleepEvent() {

        s_Game_GUI.instance.sResultMsg.Open(true);
    }

}
