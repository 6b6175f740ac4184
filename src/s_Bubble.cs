/*
 * Animation event handler that sets the parent object's bubble_stage to 5 when the bubble
 * animation ends.
 */
using UnityEngine;

public class s_Bubble : MonoBehaviour {
		
	private s_Object sObj;
	
	void Start() {
		
		sObj = transform.parent.GetComponent<s_Object>();
	}
	
	public void BubbleAnimOnFinish() {

		sObj.bubble_stage = 5;
		
	}

}
