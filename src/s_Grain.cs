/*
 * Every delay seconds, moves the material's texture offset to a random point in [min, max] on each
 * axis.
 */
using UnityEngine;

public class s_Grain : MonoBehaviour {
	
	public Material material;
	public float delay;
	
	public float min = -1f;
	public float max = 1f;
	
	private float TimeCounter;
	
	void LateUpdate()
	{
		if (TimeCounter<delay) {
			TimeCounter+=Time.deltaTime;
		} else {
			TimeCounter = 0f;
			float x = Random.Range(min,max);
			float y = Random.Range(min,max);
			
			material.mainTextureOffset = new Vector2(x,y);
			
		}

	}
}
