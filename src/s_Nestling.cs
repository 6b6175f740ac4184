/*
 * Plays the opening animation of a caged nestling spawned by s_MovingObject.Finish, layered on the
 * target object's sorting order. Its two event methods start the flying nestling and release the
 * children before the cage is destroyed.
 */
using UnityEngine;

public class s_Nestling : MonoBehaviour {

	public Transform tr;
	public Animator anim;
	public SpriteRenderer sprRend;
	public SpriteRenderer[] lightsSpr;
	public s_FlyingNestling sFlyingNestling;
	public Renderer fx_0_rend;
	public Renderer fx_1_rend;

	public void StartMatchAnimation(s_Object iObj) {
		sprRend.sortingOrder = iObj.sprRend.sortingOrder;
		int count = lightsSpr.Length;
		for (int i = 0; i < count; i++) {
			lightsSpr[i].sortingOrder = sprRend.sortingOrder + 1;
		}
		fx_0_rend.sortingOrder = sprRend.sortingOrder + 1;
		fx_1_rend.sortingOrder = sprRend.sortingOrder + 2;
		anim.Play("nestling_0_match");
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_nestling_open);
	}

	public void CageMiddleEvent() {
		sFlyingNestling.StartFlying();
		tr.DetachChildren();
	}

	public void CageHideEvent() {
		// Children are detached first so Destroy doesn't take them with the cage.
		tr.DetachChildren();
		Destroy(gameObject);
	}
}
