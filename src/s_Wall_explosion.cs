/*
 * Holds only Kill, which destroys this explosion's GameObject.
 */
using UnityEngine;

public class s_Wall_explosion : MonoBehaviour {

	public void Kill() 
	{
		Destroy(gameObject);
	}

}
