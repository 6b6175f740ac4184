/*
 * Plays the location's start clip outside edit mode and sets s_Common.isStartLocationAnimation to
 * 1. The clip's finish event sets it back to 0 and starts the level through s_Game.
 */
using UnityEngine;

public class s_LevelObject : MonoBehaviour
{
    public Animation anim;
    public AnimationClip startAnimClip;

    void Start()
    {
        if (s_Common.locationsStartAnimation && !s_Common.editLevelMode)
        {
            s_Common.isStartLocationAnimation = 1;
            if (anim != null && startAnimClip != null)
                anim.Play(startAnimClip.name);
        }
    }

    public void FinishStartAnimationEvent()
    {
        s_Common.isStartLocationAnimation = 0;
        s_Game.instance.StartLevel();
    }
}
