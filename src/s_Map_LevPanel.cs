/*
 * This fades a panel sprite in: each UpdateLevelPanel call raises alpha by deltaTime times 5,
 * capped at 1, so about 0.2 s of calls reaches full opacity.
 */
using UnityEngine;

public class s_Map_LevPanel : MonoBehaviour
{
	public Vector2 offSet;

	public SpriteRenderer sprRend;
	public Transform tr;

	private float fadeInSpeed = 5.0f;
	private float fadeOutSpeed = 2.0f;

	private float lightLevel = 0.0f;

	public void UpdateLevelPanel(Vector2 iHitPos)
	{
		lightLevel += Time.deltaTime * fadeInSpeed;
		if (lightLevel >= 1.0f) lightLevel = 1.0f;
		sprRend.color = new Color(1.0f, 1.0f, 1.0f, lightLevel);
	}

	// Update is called once per frame
	void Update() 
	{
	}
}
