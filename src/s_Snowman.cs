/*
 * Exists only on Snowman-mission levels and otherwise destroys itself in Start; in play it
 * registers with s_Game. Each UpgradeSnowman call plays the next numbered upgrade clip from 1
 * upward, and CompleteEvent loops the final clip and opens the result message.
 */
using UnityEngine;

public class s_Snowman : MonoBehaviour
{
    public Animation anim;
    private int level;

    void Start()
    {
        if ( s_Level.instance.sLevOpt.mission != TMission.Snowman )
        {
            Destroy( gameObject );
            return;
        }
        
        if ( s_Common.editLevelMode == false )
        {
            s_Game.instance.snowmanInstance = this;
        }
    }

    public void UpgradeSnowman()
    {
        level++;
        anim.Play( "snowman_upgrade_" + level );
        s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_snowman_build );
    }

    public void StartCompleteAnimation()
    {
        anim.Play( "snowman_final" );
        s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_snowman_complete );
    }

	public void CompleteEvent()
	{
		anim.Play( "snowman_final_loop" );
		s_Game_GUI.instance.sResultMsg.Open(true);
	}
}
