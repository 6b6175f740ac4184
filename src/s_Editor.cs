using UnityEngine;

/// <summary>
/// Level editor mode (s_Common.editLevelMode). objIndex picks what Fire1 places on a platform:
/// an index into s_Prefabs.pObjectsIdleAnimators, or 99 and 98 for the random birds of
/// s_EditorPrefabs. Fire2 goes to PlatformClick.
/// </summary>
public class s_Editor : MonoBehaviour
{
	public static int objIndex = 0;
	public static GameObject plLightObj = null;
	public static GameObject plCraterLightObj = null;

	// The platform light prefabs: the normal one and the one for a box crater.
	public GameObject pLight;
	public GameObject pCraterLight;

	void Awake()
	{
		plLightObj = pLight;
		plCraterLightObj = pCraterLight;
	}

	/// <summary>
	/// Shows a hidden platform or hides a shown one. A platform being hidden loses its object,
	/// and a box crater gets a plain ground sprite and light back.
	/// </summary>
	public static void PlatformClick(Transform tr)
	{
		s_Platform sPlat = tr.GetComponent<s_Platform>();
		SpriteRenderer sprRend = tr.GetComponent<SpriteRenderer>();
		if (sPlat == null || sprRend == null)
		{
			return;
		}

		sprRend.enabled = !sprRend.enabled;
		if (sprRend.enabled == false && sPlat.objObj != null && sPlat.objObj.activeSelf == true)
		{
			if (sPlat.sObj.objType == 14)
			{
				s_Level sLev = s_Level.instance;
				sprRend.sprite = sLev.pGroundSprites[Random.Range(0, sLev.pGroundSprites.Length)];
				sPlat.pLight = plLightObj;
			}
			sPlat.sObj.ClearFx();
			sPlat.sObj.ClearBubble();
			sPlat.objObj.SetActive(false);
		}
	}
}
