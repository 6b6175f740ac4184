/*
 * Puts the renderer on the "BackGround" layer. Clouds at -199 draw above Default at -200, and
 * other kinds keep their existing order.
 */
using UnityEngine;

public class s_Planet : MonoBehaviour 
{
	public TPlanetKind kind;

	void Awake () 
	{
		Renderer r = GetComponent<Renderer>();
		if (r != null)
		{
			r.sortingLayerName = "BackGround";
			switch (kind)
			{
				case TPlanetKind.Default:
					r.sortingOrder=-200;
					break;

				case TPlanetKind.Clouds:
					r.sortingOrder=-199;
					break;
			}
		}
	}
}
