/*
 * Plays a cat collecting matched birds and flying away. StartAnimation shows a speech bubble,
 * hides each matched bird's map object and sends one of the cat's own bird sprites to a perch on
 * the cat through s_MatchCatBird. Each bird lowers birdsCount when it arrives, and the last one
 * sets animStage to 3. Update hops once in stage 1, runs the match pass in stage 3, flies upward
 * in stage 4 and destroys the cat in stage 5.
 */
using UnityEngine;
using System.Collections.Generic;

public class s_MatchCat : MonoBehaviour {

	public float speedAcc;
	public float speedMax;



	private Vector3 target;

	[HideInInspector]
	public int animStage;
	private float timeCounter;

	private Transform tr;
	private Vector3 startPos;

	private s_Level sLevel;
	private s_Prefabs sPrefabs;

	private GameObject flySprite;
	public GameObject[] birds;
	public GameObject[] bubbles;

	private float speed;

	[HideInInspector]
	public int birdsCount;

	public void StartAnimation (List<TPoint> iBirds) {
		sLevel = s_Level.instance;
		sPrefabs = s_Prefabs.instance;

		tr = transform;

		tr.parent = sLevel.levObj.transform;

		flySprite = tr.Find("fly_animation").gameObject;

		animStage = 1;
		timeCounter = 0;
		speed = 0;

		startPos = tr.position;

		int type=Random.Range(0, 6);
		type=5;
		bubbles[type].GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0);
		bubbles[type].SetActive(true);

		Transform t = bubbles[type].transform.Find("text");
		if (t!=null) {
			int txt = Random.Range(0, 5);
			s_Text.AssignText(t.gameObject, s_Text.bubbles[txt]);
		}

		gameObject.SetActive(true);

		birdsCount = iBirds.Count;

		for (int i=0; i<birdsCount; i++) {
			GameObject bird = sLevel.Map[iBirds[i].X, iBirds[i].Y].objObj;

			birds[i].transform.position = bird.transform.position;
			int col = bird.GetComponent<s_Object>().kind;
			birds[i].GetComponent<Animator>().runtimeAnimatorController =
				sPrefabs.pBirds_Animators[col-1].matchCat[i%2].GetComponent<Animator>().runtimeAnimatorController;
			birds[i].SetActive(true);
			birds[i].GetComponent<Renderer>().sortingOrder = (bird.GetComponent<Renderer>().sortingOrder)+1;

			Vector3 offs=new Vector3();

			// Up to four birds get perches: an outer pair at ±0.546 and a higher inner pair at
			// ±0.3; any further bird lands at the cat's centre.
			switch (i) {
			case 0:
				offs = new Vector3(-0.546f, 0.7f, 0);
				break;
			case 1:
				offs = new Vector3(0.546f, 0.7f, 0);
				break;
			case 2:
				offs = new Vector3(-0.3f, 0.8f, 0);
				break;
			case 3:
				offs = new Vector3(0.3f, 0.8f, 0);
				break;
			default:
				break;
			}
			birds[i].GetComponent<s_MatchCatBird>().MoveTo(tr.position+offs);

			bird.SetActive(false);
		}

		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_cat_match, s_Audio.instance.clips.clip_cat_match);
	}
	
	void Update () {
		switch (animStage) {
		case 1:
			// At 22 per second the phase passes about pi after roughly 0.14 seconds, giving one
			// bounce of up to 0.032 units.
			timeCounter += Time.deltaTime*22;
			float offsY = Mathf.Abs(Mathf.Sin(timeCounter))*0.04f;

			if (timeCounter > 3.14f){
				offsY = 0;
				animStage = 2;
			}

			tr.position = startPos + new Vector3(0, offsY*0.8f, 0);
			break;
		case 3:
			// Stage 3 lasts one frame: it aims 10 units up, draws the cat and birds above the
			// board and shows the flying sprite.
			target = tr.position + new Vector3(0, 10, 0);
			timeCounter = 0;
			animStage = 4;

			int sprt = 5000;

			GetComponent<Renderer>().sortingOrder = sprt;
			for (int i=0; i<birds.Length; i++) {
				birds[i].GetComponent<Renderer>().sortingOrder = sprt-1;
			}

			flySprite.SetActive(true);
			gameObject.GetComponent<Renderer>().enabled = false;

			s_Game.instance.DoMatchObjects(false);

			if (sLevel.sLevOpt.GenerateNewCatsAfterMatch) {
				s_Game.instance.GenerateNewCats();
			}

			break;
		case 4:
			if (speed < speedMax) {
				speed += Time.deltaTime*speedAcc;
			}
			timeCounter += Time.deltaTime*speed;

			// Movement stops at 0.8, then the counter jumps to 1, so the last frame puts the cat
			// exactly on the target before stage 5.
			if (timeCounter >= 0.8) {
				timeCounter = 1;
				animStage = 5;
			} 

		tr.position = Vector2.Lerp(startPos, target, timeCounter);
			break;
		case 5:
			Destroy(gameObject);
			break;
		}
	}
}
