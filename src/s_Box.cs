/*
 * Plays a box's match effect. Its sprite draws at the matched object's order and the three
 * particle effects draw just above. The FinishEvent animation event stops the particles and, in a
 * Boxes mission, lowers the remaining quest count.
 */
using UnityEngine;

public class s_Box : MonoBehaviour {

	public SpriteRenderer sprRend;
	public Renderer fx0_rend;
	public ParticleSystem fx0;
	public Renderer fx1_rend;
	public ParticleSystem fx1;
	public Renderer fx2_rend;
	public ParticleSystem fx2;
	public Animator anim;

	[HideInInspector] public s_Object b_sObj;

	private int animStage;

	public void StartMatchAnimation(s_Object iObj) {
			
		b_sObj = iObj;
		sprRend.sortingOrder = iObj.sprRend.sortingOrder;

		fx0_rend.sortingOrder = iObj.sPl.sprRend.sortingOrder + 1;
		fx1_rend.sortingOrder = sprRend.sortingOrder + 1;
		fx2_rend.sortingOrder = sprRend.sortingOrder + 2;

		anim.Play("box_0_match");

		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_chest_diggin);
	}
	
	public void FinishEvent() {
		fx0.Stop();
		fx1.Stop();
		fx2.Stop();

		if (s_LevelOptions.instance.mission == TMission.Boxes) {	
			s_Player.quest_objects_left--;
			s_Game_GUI.instance.UpdateTask0Value(s_Player.quest_objects_left);
		}
		
		// Stage 2 lets Update destroy the box only after all three particle systems have no
		// particles left, so the effects fade out instead of vanishing.
		animStage = 2;
	}
	
	void Update() {
		if (animStage == 2) {
			if (fx0.particleCount <= 0 && fx1.particleCount <= 0 && fx2.particleCount <= 0) {
				Destroy(gameObject);
			}
		}
	}
}
