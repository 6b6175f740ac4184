/*
 * Flies one bird along a randomly bent curve to a point on its cat. On arrival it lowers the cat's
 * birdsCount, and the last bird to arrive moves the cat to stage 3.
 */
using UnityEngine;

public class s_MatchCatBird : MonoBehaviour {

	public s_MatchCat sMatchCat;
	private Transform tr;

	private Vector3 A, B, C;

	private float timeCounter;
	private float speed;

	private int animStage;

	public void MoveTo (Vector3 iC) {
		tr = transform;

		A = tr.position;

		C = iC;

		B = Vector3.Lerp(A, C, 0.5f) + new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(0.2f, 0.3f), 0);

		timeCounter = 0;

		animStage = 1;

		// At 1.9, the flight takes about half a second.
		speed = 1.9f;
	}

	void Update () {
		switch (animStage) {
		case 1:
			if (timeCounter >= 1) {
				animStage = 2;
				sMatchCat.birdsCount -= 1;

				if (sMatchCat.birdsCount <= 0) {
					sMatchCat.animStage = 3;
				}
			} else {
				timeCounter += Time.deltaTime*speed;
				tr.position = F.AS_BezierCurve(A, B, C, timeCounter);
			}
			break;
		case 2:
			break;
		}

	}
}
