/*
 * Bobs a water line up and down in a sine wave around its starting local position, and pauses
 * while level edit mode is on.
 */
using UnityEngine;

public class s_Line : MonoBehaviour {

	public TLineKind lineKind;

	public int ind;
	public float speed;
	public float amplitude;

	private float timeCounter;

	private Vector2 startPos;

	private Transform tr;

	// Use this for initialization
	void Start () {
		tr = transform;
		startPos = tr.localPosition;

		// Starting the phase at ind offsets each line's wave.
		timeCounter = ind;
	}
	
	// Update is called once per frame
	void Update () {
		if (s_Common.editLevelMode) {return;}

		float offsY;

		switch (lineKind) {
		case TLineKind.Water:
			timeCounter += Time.deltaTime*speed;

			offsY = Mathf.Sin(timeCounter) * amplitude;

			tr.localPosition = (startPos + new Vector2(0, offsY));
			break;
		}
	}
}
