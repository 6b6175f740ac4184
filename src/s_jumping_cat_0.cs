/*
 * ChangeSortingOrder adds sortingOrderMinus to each listed renderer, by default moving them 100
 * back, and repeated calls add up; Kill destroys the object.
 */
using UnityEngine;

public class s_jumping_cat_0 : MonoBehaviour {
	public SpriteRenderer[] sprRends;
	public int sortingOrderMinus = -100;
	
	public void ChangeSortingOrder() {
		int count = sprRends.Length;
		for (int i = 0; i < count; i ++) {
			sprRends[i].sortingOrder += sortingOrderMinus;
		}
	}
	
	public void Kill() {
		Destroy(gameObject);
	}
}
