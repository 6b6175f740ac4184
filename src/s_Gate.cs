/*
 * Counts down turns on a platform gate and toggles it between open and closed. Each UpdateGate
 * call decrements progress and shows the number; at zero the gate flips, progress resets to max,
 * and closing also kills the object on the parent platform. Animation events ChangeNumberEvent,
 * OpenedEvent and ClosedEvent set the number or the resting clip and clear animating.
 */
using UnityEngine;

public class s_Gate : MonoBehaviour {
	
	public bool opened = true;
	public int max = 1;
	public int progress = 1;
	public Sprite[] numSprites;
	public SpriteRenderer numSprRend;
	public Animator anim;
	private float lightLevel;//opacity
	/// <summary>
	/// In edit mode, Update refreshes the number sprite whenever max differs from this value.
	/// </summary>
	private int editorMax;//compare it while editing
	public SpriteRenderer lightSprRend;//parent child
	[HideInInspector] public bool animating = false;
	
	
	
	// Use this for initialization
	void Start () {
		progress = max;
		lightLevel = 0f;
		
		if (opened){
			this.anim.Play("gate_opened");
		}else{
			this.anim.Play("gate_closed");
		}
	}
	
	// Update is called once per frame
	void Update () {
		this.UpdateLight();
		this.UpdateEditorNumber();
	}
	
	/// <summary>
	/// Stacks the gate body, its light and its number just below val, with the number on top.
	/// </summary>
	public void UpdateSortingOrder(int val){
		GetComponent<SpriteRenderer>().sortingOrder = val - 3;
		this.lightSprRend.sortingOrder = val - 2;
		this.numSprRend.sortingOrder = val - 1;
	}
	
	void UpdateLight(){
		if (lightSprRend!=null){
			if (lightSprRend.enabled){
				// Fades the light alpha back to 0 after LightUp, then disables the light renderer.
				if (lightLevel>0f){
					lightLevel -= Time.deltaTime * s_Const.platforms_fade_out_speed;
					if (lightLevel<=0f){
						lightLevel = 0f;
						lightSprRend.enabled = false;
					}
					lightSprRend.color = new Color(1,1,1,lightLevel);
				}
			}
		}
	}

	void UpdateEditorNumber(){
		if (s_Common.editLevelMode){
			if (editorMax != max){
				editorMax = max;
				this.SetNumber(max);
			}
		}
	}
	
	public void LightUp(){
		lightLevel = 1f;
		lightSprRend.enabled = true;
	}
	
	void Open(){
		animating = true;
		anim.Play("gate_open");
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_gates);
	}
	
	void Close(){
		animating = true;
		anim.Play("gate_close");
		s_Platform sPlatform = transform.GetComponentInParent<s_Platform>();
		if (sPlatform!=null){
			sPlatform.sObj.Kill("simple", 0);
		}
		
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_gates);
	}
	
	//change number
	public void ChangeNumberEvent(){
		this.SetNumber(progress);
	}
	public void OpenedEvent(){
		this.anim.Play("gate_opened");
		animating = false;
	}
	public void ClosedEvent(){
		this.anim.Play("gate_closed");
		animating = false;
	}
	
	/// <summary>
	/// Values 0 and 1 both show numSprites[0], and n shows numSprites[n-1], so the array needs at
	/// least max entries.
	/// </summary>
	void SetNumber(int val){
		if (val==0){ 
			numSprRend.sprite = numSprites[0];
		}else{
			numSprRend.sprite = numSprites[val-1];
		}
	}
	
	/// <summary>
	/// Example with max 2: one call drops progress to 1 and shows 1; the next reaches 0, shows 0,
	/// flips the gate and resets progress to 2.
	/// </summary>
	public void UpdateGate(){
		bool openTarget = true;
		
		progress--;
		if (progress<=0){
			this.SetNumber(0);
			progress = max;
			opened = !opened;
			
			bool opened_ = opened;
			if (!opened_) {
				Close();
			}
			else {
				if (opened_==openTarget){
					this.Open();
				}
			}
		}else{
			this.SetNumber(progress);
		}
	}
}
