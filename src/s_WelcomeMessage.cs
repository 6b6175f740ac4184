using UnityEngine;
using TMPro;

/// <summary>
/// The main menu's welcome panel with the player's name (tag "WelcomePanel"). It lights while the
/// pointer is over it; a click hides it and opens Choose Profile, whose close shows it again.
/// </summary>
public class s_WelcomeMessage : MonoBehaviour {

	public GameObject titleObj;
	public GameObject textObj;
	public GameObject lightObj;
	public SpriteRenderer lightSpr;
	public float lightUpMaxLevel = 0.5f;
	public float fadeOutSpeed = 2f;

	private float lightLevel = 0f;

	void Start() {
		s_Text.AssignText(this.titleObj, s_Text.MM_Welcome_message_1);
		s_Text.AssignText(this.textObj, s_Text.MM_Welcome_message_2);
		UpdatePlayerName();
	}

	/// <summary>
	/// For example "Welcome, Anna" for the player Anna.
	/// </summary>
	public void UpdatePlayerName() {
		this.titleObj.GetComponent<TextMeshPro>().text = s_Text.MM_Welcome_message_1.text + " " + s_Player.playername;
	}

	/// <summary>
	/// LightUp sets the light to full on every frame the pointer is over the panel; it fades out
	/// here once the pointer leaves.
	/// </summary>
	void Update() {
		if (this.lightObj.activeSelf) {
			this.lightLevel -= Time.deltaTime * this.fadeOutSpeed;
			if (this.lightLevel <= 0f) {
				this.lightLevel = 0f;
				this.lightObj.SetActive(false);
			}
			Color col = this.lightSpr.color;
			this.lightSpr.color = new Color(col.r, col.g, col.b, this.lightLevel);
		}
	}

	public void LightUp() {
		if (s_Common.CheckMouseBlock()) {
			this.lightLevel = this.lightUpMaxLevel;
			this.lightObj.SetActive(true);
		}
	}

	public void OnClick() {
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_button_click);
		gameObject.SetActive(false);
		s_MM_GUI.instance.chooseProfile.Open();
	}

}
