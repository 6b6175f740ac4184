/*
 * Plays a buoy's match animation for a platform. StartMatchAnimation clears the platform's
 * sea-nestling flag, hides its sprite, stops the light follower and destroys pSeaNestling. The
 * Buoy methods start sFlyingNestling and detach children so they outlive the buoy, which
 * BuoyHideEvent then destroys.
 */
using UnityEngine;

public class s_SeaNestling : MonoBehaviour
{
	public Animator anim;
    public SpriteRenderer sprRend;
	public Transform tr; 
	public s_FlyingNestling sFlyingNestling;

	void Start() {

	}

	public void StartMatchAnimation(s_Platform iPl)
	{
		iPl.seaNestling = false;
		iPl.sprRend.enabled = false;

		s_SeaNestling_light parentLight = iPl.sprLight.GetComponent <s_SeaNestling_light>();
        if (parentLight != null)
		{
			parentLight.initialized = false;
		}

		Destroy(iPl.pSeaNestling);
		sprRend.sortingOrder = iPl.sprRend.sortingOrder;
		anim.Play("life_buoy_0_match");

		s_Audio.instance.PlaySfx( s_Audio.instance.sfx.sfx_seanestling_escape );
	}

	public void BuoyMiddleEvent()
	{
		sFlyingNestling.StartFlying();
		tr.DetachChildren();
	}

	public void BuoyHideEvent()
	{
		tr.DetachChildren();
		Destroy(gameObject);
	}
}
