/*
 * Dialog where the player types a new profile name into a Unity InputField. The name is mirrored
 * into a TextMeshPro label, with a blinking caret object placed after the text. Open fills in the
 * default name and plays the open animation. OpenEvent starts the caret blink and marks the dialog
 * ready; after that, Return or Apply creates the profile, and Close plays the close animation that
 * CloseEvent finishes. s_Common.isEnterNameNow goes 1, 2, 3, 0 along those calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using TMPro;

public class s_EnterName : MonoBehaviour {

	public Animator anim;
	public GameObject title;
	public TextMeshPro txt;
	public InputField inputFld;
	public Transform blinkTr;
	public Animator blinkAnim;
	public float spaceWidth = 0.1f;
    public float maxWidth = 16.2f;

	/// <summary>
	/// Characters ValidateInput accepts. When s_Common.allRangeInputSymbols is set, ac_all replaces
	/// it; ac_all is a wider set that also holds punctuation, quotes and backslash.
	/// </summary>
	private List<char> ac = new List<char>("1234567890- АӘБВГҐЃҒДЂЕЁЄЖЗЅИІЇЙЈКЌҚЛЉМНЊҢОӨПРСТЋУҰҮЎФХҺЦЧЏШЩЪЫЬЭЮЯаәбвгґѓғдђеёєжзѕиіїйјкќқлљмнњңоөпрстћуұүўфхһцчџшщъыьэюяABCDEFGHIJKLMNOPQRSTUVWXYZÀÁÂÃÄÅÆĀĂĄÇĆĈĊČÐĎĐÈÉÊËĒĖĘĚƏĜĞĠĢĤĦÌÍÎÏĪĮİIĲĴĶĻŁÑŃŅŇÒÓÔÕÖØŐŒƠŔŘŚŜŞȘŠÞŢŤÙÚÛÜŪŬŮŰŲƯŴÝŶŸŹŻŽabcdefghijklmnopqrstuvwxyzàáâãäåæāăąçćĉċčðďđèéêëēėęěəĝğġģĥħìíîïīįiıĳĵķļłñńņňòóôõöøőœơŕřßśŝşșšþţťùúûüūŭůűųưŵýŷÿźżž&");
    private List<char> ac_all = new List<char>("1234567890- +=×÷±/|¦.,;:…¡!¿?!<>[](){}˜ˆ–—_‹›«»'‘’*§#№º%‰°•†‡√¢$£€¥©®¼½¾¹²³ª¨¯´¸ АӘБВГҐЃҒДЂЕЁЄЖЗЅИІЇЙЈКЌҚЛЉМНЊҢОӨПРСТЋУҰҮЎФХҺЦЧЏШЩЪЫЬЭЮЯаәбвгґѓғдђеёєжзѕиіїйјкќқлљмнњңоөпрстћуұүўфхһцчџшщъыьэюяABCDEFGHIJKLMNOPQRSTUVWXYZÀÁÂÃÄÅÆĀĂĄÇĆĈĊČÐĎĐÈÉÊËĒĖĘĚƏĜĞĠĢĤĦÌÍÎÏĪĮİIĲĴĶĻŁÑŃŅŇÒÓÔÕÖØŐŒƠŔŘŚŜŞȘŠÞŢŤÙÚÛÜŪŬŮŰŲƯŴÝŶŸŹŻŽabcdefghijklmnopqrstuvwxyzàáâãäåæāăąçćĉċčðďđèéêëēėęěəĝğġģĥħìíîïīįiıĳĵķļłñńņňòóôõöøőœơŕřßśŝşșšþţťùúûüūŭůűųưŵýŷÿźżž&" + '\"' + '\\');
	
	void Start() {
        s_Text.AssignText(title,s_Text.EnterName_Title);
        inputFld.ActivateInputField();
		inputFld.contentType = InputField.ContentType.Standard;
		// Every typed character passes through ValidateInput, and returning the zero char makes
		// the InputField drop it.
		inputFld.onValidateInput += delegate(string text,int charIndex,char iChr) { return ValidateInput(text,charIndex,iChr); };
    }

	public void Open() {
		blinkAnim.Play("en_blink_hide");
		inputFld.text = s_SaveData.GetDefaultPlayerName();
		s_Common.isEnterNameNow = 1;
		gameObject.SetActive(true);
		anim.Play("en_open");
		// Advances the animator one step at once, so the first frame of en_open applies in this
		// frame.
		anim.Update(Time.deltaTime);
	}

	public void Close() {
		s_Common.isEnterNameNow = 3;
		anim.Play("en_close");
	}

	public void OpenEvent() {
		blinkAnim.Play("en_blink");
		ValueChanged();
		UpdateBlinkCharPos(false);
		anim.Play("en_idle");
		inputFld.MoveTextEnd(false);
		s_Common.isEnterNameNow = 2;
	}

	public void CloseEvent() {
		gameObject.SetActive(false);
		s_Common.isEnterNameNow = 0;
	}

	void Update() {
		// Focus is forced back whenever it is lost, and MoveTextEnd_NextFrame moves the caret to
		// the end one frame later.
		if (!inputFld.isFocused) {
			inputFld.ActivateInputField();
			inputFld.Select();
			StartCoroutine(this.MoveTextEnd_NextFrame());
		}
		if (Input.GetKey(KeyCode.Return) && s_Common.CheckMouseBlock(TCheckMouseBlock.EnterName) && s_Common.isEnterNameNow == 2)
			Apply();
	}

	public char ValidateInput(string text,int charIndex,char iChr) {
		int nCount = text.Length;
		inputFld.MoveTextEnd(false);
		char achr = iChr;
		// Rejects three cases: a character outside the active set, a space as the first character,
		// and a space typed when the text already ends in a space. So typed names cannot start
		// with a space or hold double spaces.
		if ((!ac.Contains(iChr) && !s_Common.allRangeInputSymbols) || (!ac_all.Contains(iChr) && s_Common.allRangeInputSymbols))
			achr = (char)0;
		if (charIndex == 0 && iChr == ' ')
			achr = (char)0;
		if (nCount > 0 && text[nCount-1] == ' ' && iChr == ' ')
			achr = (char)0;
		return achr;
	}

	public void ValueChanged() {
        string oldtext = txt.text;
        int npStrCount = inputFld.text.Length;
		txt.text = inputFld.text;

        txt.ForceMeshUpdate();
        // The label mesh is rebuilt first so that bounds reflect the new text. If the text is
        // wider than maxWidth, the field is set back to the previous label text, which undoes the
        // last edit.
        if (txt.bounds.size.x > this.maxWidth) {
            inputFld.text = oldtext;
            inputFld.MoveTextEnd(false);
        }   
        else if (npStrCount > 0 && inputFld.text[npStrCount-1] == ' ') {
            this.UpdateBlinkCharPos(true);
        }
		else {
            this.UpdateBlinkCharPos(false);
        }
	}

    private void UpdateBlinkCharPos(bool lastspace) {
        float spW = 0;
        float textWidth = 0;
        if (this.txt.text.Length > 0)
            textWidth = this.txt.bounds.size.x;
        if (lastspace)
            spW = this.spaceWidth;
        Vector3 blinkPos = this.blinkTr.localPosition;
        // The caret sits half the text width plus 0.1 to the right, plus spaceWidth when the text
        // ends in a space. For example, a width of 4 with a trailing space and the default 0.1
        // gives x = 2.2.
        float xPos = textWidth/2f + 0.1f + spW;
        this.blinkTr.localPosition = new Vector3(xPos, blinkPos.y, blinkPos.z);
    }

	public void Apply() {
		// Surrounding spaces are trimmed before the check. An empty name, or one already in the
		// profile list, shows a message and leaves the dialog open.
		string nameToTest = inputFld.text.Trim();
		if (CheckProfileName(nameToTest)) {
			s_SaveData.CreateNewPlayer(nameToTest);
			Close();
		}
	}

	private bool CheckProfileName(string iName) {
		if (iName == string.Empty || iName == " ") {
			s_Common.instance.ShowMessage(s_Common.instance.messages.profileEmpty);
			return false;
		}
		else if (s_SaveData.SearchInProfileList(iName)) {
			s_Common.instance.ShowMessage(s_Common.instance.messages.profileName);
			return false;
		}
		return true;
	}

	void DeleteLastSpace(ref string text) {
		int nCount = text.Length;
		if (nCount > 0 && text[nCount-1] == ' ') {
			text = text.Remove(nCount-1);
		}
	}

	IEnumerator MoveTextEnd_NextFrame() {
		yield return 0; //  Skip one frame
		inputFld.MoveTextEnd(false);
	}

}
