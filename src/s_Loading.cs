/*
 * Loading scene controller. ChangeScene stores the target in newScene and opens the Loading scene.
 * There, Start hides the progress text and picks a logo, and FinishFadeIn starts loading newScene
 * asynchronously. Update does nothing until that load has begun; it then runs a first alpha ramp
 * before showing and fading in the percentage.
 */
using UnityEngine;
using System.Collections;
using TMPro;

public class s_Loading : MonoBehaviour {

	public static string newScene = "Map";

	public GameObject logotip_en;
	public GameObject logotip_ru;
	public GameObject logotip_de;
	public TextMeshPro progressTxt;

	private int alphaStage;
	private float progressAlpha;

	private AsyncOperation loadStatus;

	public static void ChangeScene(string iNewScene) {
		s_Loading.newScene = iNewScene;
		// Loads the Loading scene synchronously; FinishFadeIn reads the target later.
		UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
	}

	void Start() {
        s_Common.ClearBlockStatus();
        this.ChooseLogotipLanguage();
		if (s_Audio.instance != null)
			s_Audio.instance.SetMusicLowPass(false);
		this.progressAlpha = 0f;
		Color txtColor = this.progressTxt.color;
		this.progressTxt.color = new Color(txtColor.r,txtColor.g,txtColor.b,0f);
		this.alphaStage = 1;		//	progress alpha
	}

	void OnGUI() {
	}

	void Update() {
		// Stage 1 raises progressAlpha at 0.7 per second, taking about 1.4 seconds, while the text
		// stays invisible. On passing 1 it resets to 0, and stage 2 raises it again at 0.5 per
		// second, reaching 1 after 2 seconds.
		if (this.loadStatus != null) {
            switch (this.alphaStage) {
            // progress alpha
            case 1:
                if (this.progressAlpha < 1f) {
                    this.progressAlpha += Time.deltaTime * 0.7f;
                    if (this.progressAlpha > 1f) {
                        this.progressAlpha = 0f;
                        this.alphaStage = 2;
                    }
                }
                break;
            // loading screen alpha
            case 2:
                if (this.progressAlpha < 1f) {
                    this.progressAlpha += Time.deltaTime * 0.5f;
                    if (this.progressAlpha > 1f)
                        this.progressAlpha = 1f;
                }
                // Progress is shifted up by 11 and clamped to 0..100, so a load at 0.5 shows 61%
                // and any load from 0.89 up shows 100%.
                int progress = (int)(this.loadStatus.progress * 100f + 11f);
                if (progress < 0)
                    progress = 0;
                if (progress > 100)
                    progress = 100;
                Color txtColor = this.progressTxt.color;
                // change alpha progress color: 55 < dColor < 205
                float alpha = this.progressAlpha * (55 + progress*1.5f) / 255f;
                this.progressTxt.text = string.Format("{0}%",progress);
                this.progressTxt.color = new Color(txtColor.r,txtColor.g,txtColor.b,alpha);
                this.progressTxt.ForceMeshUpdate();
                break;
			}
		}
	}

	private void ChooseLogotipLanguage() {
        // An empty debugLanguage follows the system language. Otherwise "ru" and "de" pick those
        // logos, and any other value falls back to English. Each branch leaves exactly one logo
        // active.
        if (s_Common.debugLanguage == string.Empty) {
            if (Application.systemLanguage == SystemLanguage.Russian) {
                this.logotip_en.SetActive(false);
                this.logotip_ru.SetActive(true);
                this.logotip_de.SetActive(false);
            }
            else if (Application.systemLanguage == SystemLanguage.German) {
                this.logotip_en.SetActive(false);
                this.logotip_ru.SetActive(false);
                this.logotip_de.SetActive(true);
            }
            else {
                this.logotip_en.SetActive(true);
                this.logotip_ru.SetActive(false);                
                this.logotip_de.SetActive(false);
            }
        }
        else if (s_Common.debugLanguage == "ru") {
                this.logotip_en.SetActive(false);
                this.logotip_ru.SetActive(true);
                this.logotip_de.SetActive(false);
        }
	    else if (s_Common.debugLanguage == "de") {
                this.logotip_en.SetActive(false);
                this.logotip_ru.SetActive(false);
                this.logotip_de.SetActive(true);
        }
        else {
                this.logotip_en.SetActive(true);
                this.logotip_ru.SetActive(false);
                this.logotip_de.SetActive(false);
        }
	}

    public void FinishFadeIn() {
        StartCoroutine(Load(s_Loading.newScene));
        s_Common.isLoadingScreen = 0;
    }

	private IEnumerator Load(string scene) {
		loadStatus = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(scene);
		// Waits until the async load ends; the new scene then replaces the Loading scene.
		yield return loadStatus;
	}

}
