/*
 * Flies a crowd bird in three straight legs, first to middleTarget, then to topTarget tilted 10
 * degrees, then to finishTarget, and finally deactivates it. Start randomizes size and animation
 * speed and layers the sprites. Each Set method restarts interpolation from the current position
 * and moves moveStage on, and Update advances timeCounter and lerps from A to B.
 */
using UnityEngine;

public class s_crowd_bird_0 : MonoBehaviour {
	public int sort;
	
	public Transform tr;
	public Animation anim;
	public SpriteRenderer bodySr;
	public SpriteRenderer wingSr;
	public SpriteRenderer leg0Sr;
	public SpriteRenderer leg1Sr;
	
	public float moveSpeed = 0.5f;
	public float animSpeed = 1f;

	public Transform middleTarget;
	public Transform topTarget;
	public Transform finishTarget;
	
	public Transform bgTr;
	
	private Vector2 A, B;
	private float timeCounter;
	private float speed;
	
	/// <summary>
	/// Defaults to 0 until Start calls SetMiddleTarget, so Update moves nothing before then.
	/// </summary>
	private int moveStage;
	
	// Use this for initialization
	void Start () {
		float scale = Random.Range(0.8f, 1f);
		tr.localScale = new Vector3(scale, scale, 1);
		
		scale = Random.Range(0.3f, 0.45f);
		animSpeed += scale;
		
		bodySr.sortingOrder = sort;
		wingSr.sortingOrder = sort + 1;
		// Both legs draw behind the body and the wing draws in front of it.
		leg0Sr.sortingOrder = sort - 2;
		leg1Sr.sortingOrder = sort - 1;
		
		string clipName = anim.clip.name;
		anim[clipName].speed = animSpeed;
		
		SetMiddleTarget();
	}
	
	private void SetMiddleTarget() {
		A = tr.position;
		B = middleTarget.position;
		float dist = Vector2.Distance(A, B);
		// Dividing by distance keeps world speed the same on every leg; a 2-unit leg gives speed
		// 0.5.
		speed = 1f / dist;
		timeCounter = 0;
		
		moveStage = 1;
	}
	
	private void SetTopTarget() {
		A = tr.position;
		B = topTarget.position;
		float dist = Vector2.Distance(A, B);
		speed = 1f / dist;
		timeCounter = 0;
		
		moveStage = 2;
		
		tr.rotation = Quaternion.Euler(0f, 0f, 10f);
	}
	
	private void SetFinishTarget() {
		A = tr.position;
		B = finishTarget.position;
		float dist = Vector2.Distance(A, B);
		speed = 1f / dist;
		timeCounter = 0;
		
		moveStage = 3;
		
		tr.rotation = Quaternion.Euler(0f, 0f, 0f);
	}
	
	private void Finish() {
		gameObject.SetActive(false);
	}
	
	void Update () {
		if (moveStage > 0) {
			// Progress per second is speed × moveSpeed × background x scale; with 0.5, 0.5 and 1 a
			// leg takes 4 seconds.
			timeCounter += Time.deltaTime * speed * moveSpeed * bgTr.localScale.x;
			switch(moveStage){
			case 1:
				if (timeCounter >= 1) {
					SetTopTarget();
				}
				break;
				
			case 2:
				if (timeCounter >= 1) {
					SetFinishTarget();
				}
				break;
				
			case 3:
				if (timeCounter >= 1) {
					Finish();
				}
				break;
			}
			// Vector2.Lerp clamps timeCounter to 1, so an overshoot ends exactly on B.
			tr.position = Vector2.Lerp(A, B, timeCounter);
		}
	}
}
