/*
 * Shows a series of splash logos loaded from PNG files, then a final logo animation. Start fills
 * logos from disk, then shows logos[0] and starts its animation if it exists, and otherwise goes
 * straight to PlayWelreRel. Each Next call advances stage and shows that logo; a null slot or
 * running past the array end switches to PlayWelreRel.
 */
using UnityEngine;
using System.IO;

public class s_SplashScreen : MonoBehaviour {
	public static s_SplashScreen instance = null;
	public GameObject logoObj;
	public GameObject cydatecObj;
	
	public SpriteRenderer logoSprRend;
	public s_Logo sLogo;
	public s_CYDATEC_Logo sCydatec;
	
	public Sprite[] logos = new Sprite[2];

	/// <summary>
	/// Stays -1 until the first logo is shown; Next increments it before indexing.
	/// </summary>
	private int stage = -1;
	
	void Start () {
		instance = this;
		
		LoadLogos();
		
		if (logos[0] != null) {
			stage = 0;
			logoSprRend.sprite = logos[0];
			logoObj.SetActive(true);

			sLogo.StartAnim();
		}
		else {
			PlayWelreRel();
		}
	}

	public void Next() {
		stage ++;
		
		if (stage < logos.Length) {
			if (logos[stage] != null) {
				logoSprRend.sprite = logos[stage];
				sLogo.StartAnim();
			}
			else {
				PlayWelreRel();
			}
		}
		else {
			PlayWelreRel();
		}
	}
	
	private void PlayWelreRel() {
		logoObj.SetActive(false);
		cydatecObj.SetActive(true);
		sCydatec.StartAnim();
	}
	
	// 커스텀 로고 불러오기
	private void LoadLogos() {
		int count = logos.Length;
		for (int i = 0; i < count; i ++) {
			LoadLogo(i);
		}
	}
	
	/// <summary>
	/// A missing file leaves the slot as it was serialized, so a sprite assigned in the inspector
	/// is kept.
	/// </summary>
	private void LoadLogo(int iIndex) {
		string logosFolder = Application.dataPath + "/..//Logos/";
		string logoPath = logosFolder + "logo_" + iIndex + ".png";
		if (File.Exists(logoPath)) {
			// 로고
			byte[] bytes = File.ReadAllBytes(logoPath);
			
			// LoadImage resizes the texture to the decoded image, so the width and height read
			// below come from the file; the sprite uses 100 pixels per unit and a centred pivot.
			Texture2D tex = new Texture2D(2048, 1024, TextureFormat.ARGB32, false);
			tex.LoadImage(bytes);
			tex.name = Path.GetFileNameWithoutExtension(logoPath);

			int width = tex.width;
			int height = tex.height;
			
			logos[iIndex] = Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f), 100);
		}
	}
}
