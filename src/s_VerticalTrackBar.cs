using UnityEngine;

/// <summary>
/// The vertical scrollbar of the profile list (pages s_ChooseProfile's rows) or of the awards
/// window (moves s_Awards.slotsTR up by up to scrollHeight). A click on the bar scrolls to where it
/// lands. The knob is a child of the bar, moved between maxY (top) and minY (end), in local y.
/// Init hides the bar when there is nothing to scroll.
/// </summary>
public class s_VerticalTrackBar : MonoBehaviour {

	public Transform knobTr;
	public float minY = -1f;
	public float maxY = 1f;
	// One of the two is set.
	public s_ChooseProfile sChooseProfile;
	public s_Awards sAwards;
	public float scrollHeight = 0f;

	private int steps;
	private float value;
	private Vector3 slotsStartPos;
	private bool slotsStartSaved = false;

	/// <summary>
	/// Called after the list is filled; starts at the top. The profile list has one step per name
	/// past the visible rows.
	/// </summary>
	public void Init() {
		bool needed;
		if (this.sChooseProfile != null) {
			this.steps = this.sChooseProfile.names.Count - this.sChooseProfile.namesText.Length;
			needed = this.steps > 0;
		}
		else {
			if (!this.slotsStartSaved) {
				this.slotsStartPos = this.sAwards.slotsTR.localPosition;
				this.slotsStartSaved = true;
			}
			needed = this.scrollHeight > 0f;
		}
		gameObject.SetActive(needed);
		if (needed)
			SetValue(0f);
	}

	/// <summary>
	/// Called every frame the pointer is over the bar, with the world point under it.
	/// </summary>
	public void UpdateMouse(Vector3 iHitPoint) {
		bool isOpen;
		if (this.sChooseProfile != null)
			isOpen = s_Common.isChooseProfileNow == 2 && s_Common.CheckMouseBlock(TCheckMouseBlock.ChooseProfile);
		else
			isOpen = s_Common.isAwardsNow == 2;
		if (isOpen && Input.GetButtonDown("Fire1")) {
			float v = (this.maxY - (iHitPoint.y - transform.position.y)) / (this.maxY - this.minY);
			if (v < 0f)
				v = 0f;
			else if (v > 1f)
				v = 1f;
			SetValue(v);
		}
	}

	/// <summary>
	/// The profile list snaps to whole rows; for example, 3 steps and a value of 0.4 show the list
	/// from its second name on (row 1).
	/// </summary>
	private void SetValue(float v) {
		this.value = v;
		if (this.sChooseProfile != null) {
			int line = (int)System.Math.Round(this.value * this.steps);
			this.value = (float)line / this.steps;
			this.sChooseProfile.UpdatePageLines(line);
		}
		else {
			this.sAwards.slotsTR.localPosition = this.slotsStartPos + new Vector3(0f, this.value * this.scrollHeight, 0f);
		}
		Vector3 pos = this.knobTr.localPosition;
		this.knobTr.localPosition = new Vector3(pos.x, this.maxY - this.value * (this.maxY - this.minY), pos.z);
	}

}
