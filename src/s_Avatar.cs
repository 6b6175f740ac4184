/*
 * Exposes one public Animation field that other code can read or assign.
 */
using UnityEngine;
using UnityEngine.UI;


public class s_Avatar : MonoBehaviour 
{
	public Animation speakAnim;
}
