using UnityEngine;

/// <summary>
/// A volume slider of the options window, for music or for sound effects. A click on the bar sets
/// the value (0 to 1) from where it lands, stores it in s_SaveData and applies it to the mixer.
/// The knob is a child of the bar, moved between minX and maxX (local x at 0 and at 1).
/// </summary>
public class s_TrackBar : MonoBehaviour {

	public bool isMusic = true;
	public Transform knobTr;
	public float minX = -1f;
	public float maxX = 1f;

	private float value;

	void OnEnable() {
		if (this.isMusic)
			this.value = s_SaveData.music;
		else
			this.value = s_SaveData.sfx;
		UpdateKnob();
	}

	/// <summary>
	/// Called every frame the pointer is over the bar, with the world point under it.
	/// </summary>
	public void UpdateMouse(Vector3 iHitPoint) {
		if (Input.GetButtonDown("Fire1") && s_Common.CheckMouseBlock(TCheckMouseBlock.Options) && s_Common.isOptionsNow == (int)TOptionsNow.On) {
			float v = (iHitPoint.x - transform.position.x - this.minX) / (this.maxX - this.minX);
			if (v < 0f)
				v = 0f;
			else if (v > 1f)
				v = 1f;
			this.value = v;
			UpdateKnob();
			if (this.isMusic)
				s_SaveData.music = this.value;
			else
				s_SaveData.sfx = this.value;
			s_Audio.instance.UpdateVolume();
		}
	}

	private void UpdateKnob() {
		Vector3 pos = this.knobTr.localPosition;
		this.knobTr.localPosition = new Vector3(this.minX + this.value * (this.maxX - this.minX), pos.y, pos.z);
	}

}
