/*
 * This is one level marker on the map: LightUp, called by s_Input_Map, shows its glow and number
 * panel and records its level in the static overLevButton. Update fades the glow out and the panel
 * in, and LateUpdate hides the panel whenever a different button or none is hovered. OnClick
 * stores the level and starts the location scene, and AssignMedal sets the medal sprite and hides
 * markers whose value is 0 or less.
 */
using UnityEngine;

public class s_Map_Lev_button : MonoBehaviour
{
	/// <summary>
	/// Level of the hovered button, or -1 for none; s_Input_Map resets it every frame before
	/// raycasting.
	/// </summary>
	public static int overLevButton = -1;

	public int location;
	public int level;
	public int locationLevel;

	public GameObject objObj;
	public GameObject playerObj;
	public Sprite[] pMedals;
	public Vector3 startPos;
	public Transform tr;

	public GameObject lightObj;
	public SpriteRenderer lightSprRend;

	public GameObject levPanObj;
	public SpriteRenderer levPanSprRend;
	public TMPro.TextMeshPro txt;

	public float fadeOutSpeed = 3.0f;
	private float lightLevel = 0.0f;
	private float levPanLevel = 0.0f;

	private SpriteRenderer sprRend;

	// Use this for initialization
	void Start () 
	{
		sprRend = objObj.GetComponent<SpriteRenderer>();
		tr = transform;

		// Shows a 1-based number, so level 0 displays "1".
		txt.text = (level + 1).ToString();
	}

	// Update is called once per frame
	void Update () 
	{
		if (lightObj.activeSelf)
		{
			// At fadeOutSpeed 3, a glow lit to 1 reaches 0 in about a third of a second and is
			// then disabled.
			lightLevel -= Time.deltaTime * fadeOutSpeed;
			if (lightLevel <= 0) 
			{
				lightLevel = 0.0f;
				lightObj.SetActive(false);
			}

			Color lightColor = new Color(1.0f, 1.0f, 1.0f, lightLevel);
			lightSprRend.color = lightColor;

			// The glow's scale follows its alpha: alpha 1 gives 1.2, alpha 0.5 gives 1.1, and
			// alpha 0 gives 1.
			float scChange = lightLevel * 0.2f;
			lightObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f) + new Vector3(scChange, scChange);
		}

		if (levPanObj.activeSelf)
		{
			// At 2.75 per second, the panel reaches full alpha after about 0.36 s of hover.
			levPanLevel += Time.deltaTime * 2.75f;
			if (levPanLevel >= 1.0f) levPanLevel = 1.0f;
			Color levPanCol = new Color(1.0f, 1.0f, 1.0f, levPanLevel);
			levPanSprRend.color = levPanCol;
			txt.color = levPanCol;
		}
	}

	/// <summary>
	/// LateUpdate runs after every Update, so it sees the overLevButton value that s_Input_Map set
	/// this frame.
	/// </summary>
	private void LateUpdate()
	{
		// Out of Refrence
		if (overLevButton != level)
		{
			levPanObj.SetActive(false);
			levPanLevel = 0.0f;
			Color levPanCol = new Color(1.0f, 1.0f, 1.0f, levPanLevel);
			levPanSprRend.color = levPanCol;
			txt.color = levPanCol;
		}
	}

	// Light Up
	public void LightUp(Vector2 iHitPos)
	{
		lightObj.SetActive(true);
		levPanObj.SetActive(true);
		Color lightColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		lightSprRend.color = lightColor;
		// Resetting to full alpha on each hovered frame holds the glow steady; it fades only once
		// the hover stops.
		lightLevel = 1.0f;

		overLevButton = level;
	}

	// On click
	public void OnClick()
	{
		s_Player.level = level;
		// s_Map sets this back to -1 the next time the map scene starts.
		s_LevelsList.loadLevel = locationLevel;
		s_Map_Fade.instance.GoTo("Location_" + location);
	}

	// Medal
	public void AssignMedal(int val)
	{
		if (sprRend == null) sprRend = objObj.GetComponent<SpriteRenderer>();
		// val indexes pMedals directly; a value of 0 or less also deactivates the marker.
		sprRend.sprite = pMedals[val];
		lightObj.GetComponent<SpriteRenderer>().sprite = sprRend.sprite;
		if (val <= 0) gameObject.SetActive(false);
	}

	// Assign Player
	public void AssignPlayer()
	{
		Transform t = playerObj.transform;
		t.position = tr.position;
		t.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f );
		t.parent = transform;
	}
}
