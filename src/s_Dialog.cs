using UnityEngine;
using TMPro;

/// <summary>
/// The level-start dialog: the lines of s_Text.txt_dialogs[dialogIndex], one per click. isDialogNow
/// runs 1 opening, 2 showing a line, 3 closing, 0 closed. When the lines run out, or there is no
/// dialog, the level goes on to the task popup.
/// </summary>
public class s_Dialog : MonoBehaviour {

	public int dialogIndex = -1;

	public Animator anim;
	public TextMeshPro txt;
	/// <summary>
	/// Speaker portraits, indexed by the line's character.
	/// </summary>
	public GameObject[] characters;

	private int line = -1;

	/// <summary>
	/// The first call opens the dialog on its first line; each later call, while a line is shown,
	/// moves to the next line or closes after the last.
	/// </summary>
	public void NextDialogString() {
		if (s_Common.isDialogNow == 0) {
			if (this.dialogIndex < 0 || s_Text.txt_dialogs[this.dialogIndex] == null) {
				ContinueLevel();
				return;
			}
			this.line = 0;
			gameObject.SetActive(true);
			anim.Play("dialog_open");
			s_Common.isDialogNow = 1;
			ShowLine();
		}
		else if (s_Common.isDialogNow == 2) {
			this.line++;
			if (this.line < s_Text.txt_dialogs[this.dialogIndex].Count)
				ShowLine();
			else
				Close();
		}
	}

	private void ShowLine() {
		txt_DialogString ds = s_Text.txt_dialogs[this.dialogIndex][this.line];
		txt.text = ds.text;
		txt.fontSize = ds.fontSize;
		txt.characterSpacing = ds.spacing;
		txt.lineSpacing = ds.leading;
		txt.alignment = s_Text.Aligment(ds.alignmentX, ds.alignmentY);
		txt.enableWordWrapping = ds.wordWrap;
		int nCount = this.characters.Length;
		for (int i = 0; i < nCount; i++)
			this.characters[i].SetActive(i == ds.character);
		// Voices without a clip stay silent.
		if (ds.voice < s_Audio.instance.clips.clip_dialog_panel.Length)
			s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_dialog_panel, s_Audio.instance.clips.clip_dialog_panel[ds.voice]);
	}

	public void Close() {
		anim.Play("dialog_close");
		s_Common.isDialogNow = 3;
	}

	public void OpenEvent() {
		s_Common.isDialogNow = 2;
	}

	public void CloseEvent() {
		s_Common.isDialogNow = 0;
		this.line = -1;
		gameObject.SetActive(false);
		ContinueLevel();
	}

	/// <summary>
	/// Goes on as s_Game.StartLevel does without a dialog: the task popup, or the game panel when the
	/// popup is disabled.
	/// </summary>
	private void ContinueLevel() {
		if (s_Common.debugPopupDisabled)
			s_Game_GUI.instance.ShowPanel();
		else
			s_Game_GUI.instance.sPopup.Open(true);
	}

}
