/*
 * Drops a nestling off the bottom of the board along a random curve toward y -10, then destroys
 * it. StartFlying sets up the curve, draws the nestling above other sprites and triggers cat
 * generation. In nestling missions it also lowers the remaining quest count and updates the task
 * display. Update speeds it up by 0.4 per second to a maximum of 1.5, with animation speed
 * following.
 */
using UnityEngine;

public class s_FlyingNestling : MonoBehaviour {
	
	private Vector3 A, B, C;
	private float timeCounter;
	private float speed;
	private float speedMax;
	private Animator anim;
	
	private s_Level sLevel;
	private s_Game sGame;
	private s_Prefabs sPrefabs;
	
	private Transform tr;
	private Renderer rend;
	
	public void StartFlying () {
		this.sLevel = s_Level.instance;
		this.sGame = s_Game.instance;
		this.tr = this.transform;
		rend = this.GetComponent<SpriteRenderer>();
		this.anim = this.GetComponent<Animator>();
		this.tr.parent = this.sLevel.levObj.transform;
		this.tr.position = this.tr.position;
		this.A = this.tr.position;
		this.B = new Vector2(Random.Range(-2.5f,2.5f),-7);
		this.C = new Vector2(Random.Range(-2.5f, 2.5f),-10);
		this.timeCounter = 0.0f;
		this.speedMax = 1.5f;
		this.speed = 0.0f;
		// This high sorting order keeps the falling nestling drawn over board sprites.
		this.rend.sortingOrder = 9000;
		
		this.gameObject.SetActive (true);
		sGame.GenerateNewCats ();
		
		// Only the two nestling missions count this toward the quest.
		if (s_LevelOptions.instance.mission == TMission.Nestlings || s_LevelOptions.instance.mission == TMission.SeaNestlings) {
			s_Player.quest_objects_left--;
			s_Game_GUI.instance.UpdateTask0Value (s_Player.quest_objects_left);
		}
	}
	
	void Update () {
		if (this.timeCounter >= 1.0f) {
			Destroy (this.gameObject);
		} else {
			if (this.speed < this.speedMax) {
				this.speed += 0.4f * Time.deltaTime;
			}
			// The animation runs at 1.0 when the nestling is still and at 8.5 at speedMax 1.5.
			this.anim.speed = 1.0f + this.speed * 5.0f;
			timeCounter += Time.deltaTime * 0.8f * speed;
			this.tr.position = F.AS_BezierCurve(this.A,this.B,this.C,this.timeCounter);
		}
	}
}
