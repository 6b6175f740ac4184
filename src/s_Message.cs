using UnityEngine;
using TMPro;

/// <summary>
/// A question or notice window, one prefab per TMessageName, made by s_Common.ShowMessage. Its
/// buttons are owned by this object, renamed "Message" for s_Button's routing. isMessageNow runs 1
/// opening, 2 open, 3 closing, 0 closed; the window destroys itself after its close animation.
/// </summary>
public class s_Message : MonoBehaviour {

	public TMessageName messageName;
	public Animator anim;
	public TextMeshPro txt;
	// A question has Yes and No, a notice has Ok; the others are left empty.
	public s_Button sBtnYes;
	public s_Button sBtnNo;
	public s_Button sBtnOk;

	void Awake() {
		gameObject.name = "Message";
		s_Common.isMessageNow = 1;
	}

	/// <summary>
	/// The buttons are assigned here, after their own Awake. The animation runs in unscaled time, as
	/// the pause menu asks with the game stopped.
	/// </summary>
	void Start() {
		txt_Message msg = GetText();
		ShowText(txt, msg);
		txt.transform.localPosition += new Vector3(msg.offSet.x, msg.offSet.y, 0f);
		if (this.sBtnYes != null)
			this.sBtnYes.AssignButton(s_Text.msg_button_yes, gameObject);
		if (this.sBtnNo != null)
			this.sBtnNo.AssignButton(s_Text.msg_button_no, gameObject);
		if (this.sBtnOk != null)
			this.sBtnOk.AssignButton(s_Text.msg_button_ok, gameObject);
		anim.updateMode = AnimatorUpdateMode.UnscaledTime;
		anim.Play("message_open");
		s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_message);
	}

	/// <summary>
	/// Puts a message text with its settings on a text object; its offset is left to the caller.
	/// </summary>
	public static void ShowText(TextMeshPro iTxt, txt_Message iMsg) {
		iTxt.text = iMsg.text;
		iTxt.fontSize = iMsg.fontSize;
		iTxt.characterSpacing = iMsg.spacing;
		iTxt.lineSpacing = iMsg.leading;
		iTxt.alignment = s_Text.Aligment(iMsg.alignmentX, iMsg.alignmentY);
		iTxt.enableWordWrapping = iMsg.wordWrap;
	}

	private txt_Message GetText() {
		switch (this.messageName) {
		case TMessageName.IGM_ExitToMap: return s_Text.msg_ays_igm_map;
		case TMessageName.IGM_Replay: return s_Text.msg_ays_igm_restart;
		case TMessageName.IGM_ExitToMenu: return s_Text.msg_ays_igm_menu;
		case TMessageName.DeleteProfile: return s_Text.msg_ays;
		case TMessageName.ProfilesCount: return s_Text.msg_profilescount;
		case TMessageName.ProfileName: return s_Text.msg_profilename;
		case TMessageName.ProfileEmpty: return s_Text.msg_profileempty;
		case TMessageName.NoProfiles: return s_Text.msg_noprofiles;
		}
		return s_Text.msg_ays_exitgame;
	}

	/// <summary>
	/// Returns true when the button acted: Yes does what was asked, and Yes, No and Ok close.
	/// </summary>
	public bool OnClick(TButtonKind iKind) {
		bool result = false;
		if (s_Common.isMessageNow == 2) {
			if (iKind == TButtonKind.Yes) {
				Close();
				switch (this.messageName) {
				case TMessageName.ExitGame: s_MM_Fade.instance.Quit(); break;
				case TMessageName.IGM_ExitToMap: s_IGM.instance.Map(); break;
				case TMessageName.IGM_Replay: s_IGM.instance.Replay(); break;
				case TMessageName.IGM_ExitToMenu: s_IGM.instance.Menu(); break;
				case TMessageName.DeleteProfile: s_ChooseProfile.instance.DoDeleteCurrent(); break;
				}
				result = true;
			}
			else if (iKind == TButtonKind.No || iKind == TButtonKind.Ok) {
				Close();
				result = true;
			}
		}
		return result;
	}

	public void Close() {
		anim.Play("message_close");
		s_Common.isMessageNow = 3;
	}

	public void OpenEvent() {
		s_Common.isMessageNow = 2;
	}

	public void CloseEvent() {
		s_Common.isMessageNow = 0;
		Destroy(gameObject);
	}

}
