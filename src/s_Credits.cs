/*
 * Builds a scrolling credits column from s_Text.credits, moves it upward every frame and fades
 * entries near minY and maxY. Start stops music and ambiences, creates one title object and its
 * name objects per block under sTr, and plays the show animation. Close plays the hide animation.
 * s_Common.isCreditsNow tracks the phase: 1 after Start, 2 after OnShowEvent, 3 after Close and 0
 * after OnHideEvent, which then loads backScene through the loading screen.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class s_Credits : MonoBehaviour {

	public static s_Credits instance;
	public static string backScene = "MainMenu";
	public float speed = 1f;

	public float leadingName = 0.5f;
	public float leadingTitle = 0.6f;
	public float leadingBlock;

	public float startY;
	public float minY;
	public float maxY;

	private int strCount;
	/// <summary>
	/// Running distance below startY. After GenerateCredits it equals the height of the whole
	/// column, and Update uses it to wrap the scroll.
	/// </summary>
	private float offSet;

	public Transform sTr;
	public GameObject pTitle, pName;
	private List<Transform> trList = new List<Transform>();
	private List<TextMeshPro> trText = new List<TextMeshPro>();

	public Animation anim;
	public Animation bgAnim;
	public s_Button buttonClose;

	void Start() {
		instance = this;
		s_Audio.instance.ChangeMusic(null);
		s_Audio.instance.StopAllAmbiences();
		this.GenerateCredits();
		this.buttonClose.AssignButton(s_Text.credits_button_close, this.gameObject);
		anim.Play("show");
		bgAnim.Play("bg");
		s_Common.isCreditsNow = 1;
	}
	public void Close() {
		s_Common.isCreditsNow = 3;
		anim.Play("hide");
	}

	void GenerateCredits() {
		this.strCount = 0;
		int blockCount = s_Text.credits.Count;
		for (int i = 0;i < blockCount;i++) {
			GameObject obj = Instantiate(this.pTitle);
			obj.name = "title";
			Transform tr = obj.transform;
			tr.parent = this.sTr;
			TextMeshPro textMesh = obj.GetComponent<TextMeshPro>();
            textMesh.text = s_Text.credits[i].title;
            textMesh.ForceMeshUpdate();

            // A title goes leadingName + leadingTitle below the previous line, each name goes
            // leadingName below the line before it, and leadingBlock is added after each block.
            // With the defaults and leadingBlock 0, the first title sits at startY - 1.1 and its
            // names at startY - 1.6 and startY - 2.1.
            this.offSet += this.leadingName + this.leadingTitle;
			tr.localPosition = new Vector3(0f,this.startY-this.offSet,0f);
			this.trList.Add(tr);
			this.trText.Add(textMesh);
			this.strCount++;
			List<string> pNames = s_Text.credits[i].names;
			int nCount = pNames.Count;
			for (int n = 0;n < nCount;n++) {
				GameObject objN = Instantiate(this.pName);
				objN.name = "name";
				Transform trN = objN.transform;
				trN.parent = this.sTr;
				TextMeshPro textMeshN = objN.GetComponent<TextMeshPro>();
                textMeshN.text = pNames[n];
                textMeshN.ForceMeshUpdate();

                this.offSet += this.leadingName;
				trN.localPosition = new Vector3(0f,this.startY-this.offSet,0f);
				this.trList.Add(trN);
				this.trText.Add(textMeshN);
				this.strCount++;
			}
			this.offSet += this.leadingBlock;
		}
	}

	void Update() {
		if (enabled) {
			this.sTr.localPosition += new Vector3(0f,this.speed*Time.deltaTime,0f);
			// Once the column has risen 10 units past its own height, it jumps back to startY and
			// scrolls again.
			if (this.sTr.localPosition.y > this.offSet + 10f)
				this.sTr.localPosition = new Vector3(0f,this.startY,0f);
			float trAlpha = 0f;
			for (int i = 0;i < this.strCount;i++) {
				float delta;
				// Positions are checked in world space. An entry d units outside minY or maxY gets
				// alpha 1 - d, clamped, so 0.25 units past gives 0.75 and a full unit or more
				// hides it. Entries between the limits are set back to opaque.
				if (this.trList[i].position.y < this.minY) {
					delta = this.minY - this.trList[i].position.y;
					if (delta > 1f)
						delta = 1f;
					else if (delta < 0f)
						delta = 0f;
					trAlpha = 1f - delta;
					this.trText[i].color = new Color(this.trText[i].color.r,this.trText[i].color.g,this.trText[i].color.b,trAlpha);
				} else if (this.trList[i].position.y > this.maxY) {
					delta = this.trList[i].position.y - this.maxY;
					if (delta > 1f)
						delta = 1f;
					else if (delta < 0f)
						delta = 0f;
					trAlpha = 1f - delta;
					this.trText[i].color = new Color(this.trText[i].color.r,this.trText[i].color.g,this.trText[i].color.b,trAlpha);
				}
				else {
					this.trText[i].color = new Color(this.trText[i].color.r,this.trText[i].color.g,this.trText[i].color.b,1f);
				}
			}
		}	
	}

	public void OnShowEvent() {
		s_Common.isCreditsNow = 2;
	}

	public void OnHideEvent() {
		s_Common.isCreditsNow = 0;
		s_Loading.ChangeScene(s_Credits.backScene);
	}

}
