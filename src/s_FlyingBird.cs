/*
 * Sends a matched bird off the board. StartFlying plays a sound, moves the object under the level
 * and copies the bird's position and animator controller from its board cell. It then picks a
 * random curve rising above the board, faces the bird along it and activates it. Update speeds the
 * bird up, speeds its wing animation to match, moves it along the curve and turns it toward its
 * heading. At the end of the curve it hides the sprite, stops the trail and waits for the
 * particles to die out before destroying itself.
 */
using UnityEngine;

public class s_FlyingBird : MonoBehaviour {

	private Vector3 A, B, C, newPos, diff;
	private float timeCounter;
	private float speed;
	private float speedMax;
	private Animator anim;
	
	private s_Level sLevel;
	private s_Prefabs sPrefabs;
	
	private Transform tr;
	private Renderer rend;
	public ParticleSystem fx;
	
	void Update () {
		if (this.timeCounter >= 1.0f) {
			if (this.rend.enabled) {
				this.rend.enabled = false;
				if (this.fx != null) {
					this.fx.Stop ();
				}
			}
			// Without fx the object is destroyed at once; otherwise it is checked each frame until
			// no particles remain.
			if (this.fx == null) {
				Destroy (this.gameObject);
			} else if (this.fx.particleCount <= 0){
				Destroy (this.gameObject);
			}
		} else {
			if (this.speed < this.speedMax) {
				this.speed += 1.0f * Time.deltaTime;
			}
			// Animation speed follows flight speed: 6.1 at the starting speed of 0.05 and 9 at
			// speedMax 1.5.
			this.anim.speed = 6.0f + this.speed * 2.0f;
			timeCounter += Time.deltaTime * 0.8f * speed;
			this.newPos = F.AS_BezierCurve(this.A,this.B,this.C,this.timeCounter);
			diff = this.newPos - this.tr.position;
			diff.Normalize ();
			float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
			// Z rotation is the heading minus 90 degrees, so the sprite's up axis points along the
			// motion; moving straight up gives atan2 90 and rotation 0.
			tr.rotation = Quaternion.Euler(tr.rotation.eulerAngles.x, tr.rotation.eulerAngles.y, rot_z - 90);
			this.tr.position = newPos;
		}
	}
	
	public void StartFlying (int pX, int pY) {
		s_Audio.instance.PlaySfx (s_Audio.instance.sfx.sfx_bird_match, s_Audio.instance.clips.clip_bird_match);
		this.sLevel = s_Level.instance;
		this.sPrefabs = s_Prefabs.instance;
		this.tr = this.transform;
		GameObject levObj = this.sLevel.gameObject;
		this.tr.parent = levObj.transform;
		this.rend = this.GetComponent<Renderer>();
		this.anim = this.GetComponent<Animator>();
		int kind = sLevel.Map[pX, pY].sObj.kind;
		if (kind == 7) {
			s_Player.award_CrownsKilled++;
			s_Awards.CheckForNewAwards ();
		}
		this.tr.position = this.sLevel.Map[pX, pY].sObj.tr.position;
		// kind counts from 1 here: kind 1 selects pBirds_Animators[0].
		this.anim.runtimeAnimatorController = sPrefabs.pBirds_Animators[kind-1].fly.GetComponent<Animator>().runtimeAnimatorController;
		this.A = this.tr.position;
		// The integer overload of Random.Range excludes its maximum, so x is -10 to 9; the curve
		// passes near y 7 and ends at y 10 with z 0.
		this.B = new Vector2(Random.Range(-10,+10),7);
		this.C = new Vector2(Random.Range(-10,+10),10);
		this.timeCounter = 0.0f;
		this.speedMax = 1.5f;
		this.speed = 0.05f;
		
		// The bird faces B before the first Update runs.
		Vector3 diff = B - this.tr.position;
		diff.Normalize ();
		float rot_z = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;
		tr.rotation = Quaternion.Euler(tr.rotation.eulerAngles.x, tr.rotation.eulerAngles.y, rot_z - 90);
		
		this.gameObject.SetActive (true);
	}
}
