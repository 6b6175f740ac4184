/*
 * Flies one figure piece from where it sits to a board object's position along a curve through a
 * bent midpoint, shrinking it toward scale 1. InitializePart records the target and hides the
 * board object. StartFlyingToPlatform sets the curve and speed and arms Update. When progress
 * reaches 1, Finish shows the board object again, plays its effect, hides the piece and notifies
 * the parent.
 */
using UnityEngine;

public class s_FigureStart_part : MonoBehaviour {
	
	public int pX, pY;
	public Vector3 flyOffset = new Vector3(0,0,0), targetPos;
	public Transform tr;
	public float speedStart = 2.0f, speedMin = 1.0f, speedDown = 0.2f;
	public s_FigureStart parentObj;
	
	private float startScale = 1.0f;
	private float deltaScale = 1.0f;
	private GameObject bObj;
	private s_Platform bsPl;
	private Vector3 A, B, C;
	private float timeCounter;
	private float speed;
	private int animStage;
	
	public void InitializePart (s_Platform isPl) {
		bsPl = isPl;
		pX = isPl.sObj.pX;
		pY = isPl.sObj.pY;
		targetPos = isPl.sObj.tr.position;
		bObj = isPl.objObj;
		isPl.objObj.SetActive (false);
	}
	
	public void StartFlyingToPlatform () {
		startScale = tr.localScale.x;
		// Scale goes linearly from startScale at t=0 to 1 at t=1; for example, startScale 2 gives
		// deltaScale 1, so t=0.5 gives 1.5.
		deltaScale = startScale - 1.0f;
		
		A = tr.position;
		C = targetPos;
		// The middle point is the midpoint of A and C moved by flyOffset; with a zero offset it
		// lies on the segment AC.
		B = Vector3.Lerp (A,C,0.5f) + flyOffset;
		
		speed = speedStart;
		
		// Update acts only while animStage is 1.
		animStage = 1;
	}
	
	void Update () {
		if (animStage == 1) {
			// Speed decays by speedDown per second from speedStart to speedMin; with the defaults,
			// going from 2.0 to 1.0 takes 5 seconds.
			if (speed > speedMin) {
				speed -= Time.deltaTime * speedDown;
				if (speed <= speedMin) {
					speed = speedMin;
				}
			}
			if (timeCounter < 1.0f) {
				timeCounter += Time.deltaTime * speed;
				// Clamping to 1 puts the final position and scale exactly on the target in the
				// frame that finishes.
				if (timeCounter >= 1.0f) {
					timeCounter = 1.0f;
					Finish ();
				}
			}
			tr.position = F.AS_BezierCurve (A, B, C, timeCounter);
			float S = startScale - deltaScale * timeCounter;
			tr.localScale = new Vector3 (S, S, 1);
		}
	}
	
	void Finish () {		
		Animation a = bsPl.GetComponent<Animation> ();
        if (a != null) {
            a.Stop();
            a.Play ("move_object_fx_1");
        }
		bObj.SetActive (true);
		this.gameObject.SetActive (false);
		parentObj.FlyingPartPlaced ();
	}
	
}
