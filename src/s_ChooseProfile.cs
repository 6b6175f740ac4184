/*
 * Runs the profile picker. Open loads all profiles, lists the enabled ones and resets the
 * selection. Open sets s_Common.isChooseProfileNow to 1, OpenEvent to 2, Close to 3 and CloseEvent
 * to 0; s_Button lights the picker's buttons only at 2. names and indexes run in parallel: a
 * visible line maps to position minLine + line, and indexes turns that into the slot in
 * s_SaveData.players. UpdateCursorOverNames highlights the line under the pointer and selects it
 * on click, and a second click on the selected line chooses it. DeleteCurrent only raises a
 * confirmation message, while DoDeleteCurrent removes the profile.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class s_ChooseProfile : MonoBehaviour
{
    public static s_ChooseProfile instance;
    [HideInInspector]
    public static int draged_object = -1;
    public GameObject titleObj;
    public s_Button sBtn_create;
    public s_Button sBtn_choose;
    public s_Button sBtn_delete;
    public GameObject lightObj;
    public Transform lightTr;
    public s_VerticalTrackBar sVertTb;
    public Animator anim;
    /// <summary>
    /// Position in names of the top visible line; UpdatePageLines sets it.
    /// </summary>
    private int minLine =0;
    /// <summary>
    /// Position in names and indexes of the selected profile, or -1 for none.
    /// </summary>
    public int chosenProfile = -1;
    public int count = 8;
    public TextMeshPro[] namesText;
    /// <summary>
    /// x and y are the lower bounds and width and height the upper bounds of the name area in world
    /// space. It is not used as a size.
    /// </summary>
    public Rect rect;
    public Color lightedColor;
    public Color chosenColor;
    public List<string> names = new List<string>();
    public List<int> indexes = new List<int>();
    private Vector3 mPos = new Vector3();
    private Color defaultColor;
    private float dY;

    /// <summary>
    /// The default name colour is taken before Open runs, so highlight resets can restore it.
    /// </summary>
    void Start()
    {
        instance = this;
        defaultColor = namesText[0].color;
        Open();
    }

    public void Open()
    {
        s_SaveData.LoadAllProfiles();
        GenerateProfilesList();
        chosenProfile = -1;
        s_Common.isChooseProfileNow = 1;
        lightObj.SetActive(false);
        gameObject.SetActive(true);
        s_Text.AssignText(titleObj, s_Text.ChoosePlayer_Title);
        sBtn_create.AssignButton(s_Text.ChoosePlayer_Create_button, gameObject);
        sBtn_choose.AssignButton(s_Text.ChoosePlayer_Choose_button, gameObject);
        sBtn_delete.AssignButton(s_Text.ChoosePlayer_Delete_button, gameObject);
        UpdateButtons();
        sVertTb.Init();
        // Row height in world units. Bounds y = -2 and height = 2 with count 8 give 4 / 8 = 0.5
        // per row.
        dY = (this.rect.height - this.rect.y) / this.count;
        anim.Play("cp_open");
    }

    public void Close()
    {
        // Refuses to close with no profiles left and shows a message instead.
        if (s_SaveData.GetProfilesCount() > 0)
        {
            s_Common.isChooseProfileNow = 3;
            anim.Play("cp_close");
        }
        else
        {
            s_Common.instance.ShowMessage(s_Common.instance.messages.noProfiles);
        }
    }

    public void OpenEvent()
    {
        sBtn_create.AssignLightSprite();
        sBtn_choose.AssignLightSprite();
        sBtn_delete.AssignLightSprite();
        s_Common.isChooseProfileNow = 2;
    }

    public void CloseEvent()
    {
        s_MM_GUI.instance.welcomeMessage.SetActive(true);
        s_Common.isChooseProfileNow = 0;
    }

    public void UpdateCursorOverNames(Vector3 iHitPoint)
    {
        if (s_Common.CheckMouseBlock(TCheckMouseBlock.ChooseProfile))
        {
            this.mPos = iHitPoint;
            if (this.mPos.x >= this.rect.x && this.mPos.x <= this.rect.width && this.mPos.y >= this.rect.y && this.mPos.y <= this.rect.height)
            {
                for (var i = 0; i < this.count; ++i)
                {
                    if (this.mPos.y >= this.rect.y + this.dY * i && this.mPos.y < this.rect.y + this.dY * (i + 1))
                    {
                        int line = this.count - 1 - i;
                        if (namesText[line].IsActive())
                        {
                            HilightLine(line, this.rect.y + this.dY * (i + 0.5f));
                            if (Input.GetButtonDown("Fire1"))
                            {
                                // A click on the line already selected chooses that profile; any
                                // other click only moves the selection.
                                if (this.chosenProfile == (this.minLine + line))
                                {
                                    ChooseCurrent();
                                    Close();
                                }
                                else
                                {
                                    this.chosenProfile = this.minLine + line;
                                }
                                UpdateButtons();
                            }
                            // Stops at the first active line under the pointer.
                            return;
                        }
                    }
                }
            }
        }
    }

    public void HilightLine(int line, float lightY)
    {
        if (namesText[line].IsActive())
        {
            // Moves the highlight bar to the line's own height; the selected line keeps its
            // colour.
            lightTr.position = new Vector3(lightTr.position.x, namesText[line].transform.position.y, namesText[line].transform.position.z);
            lightObj.SetActive(true);
            if (this.chosenProfile != (this.minLine + line))
            {
                namesText[line].color = lightedColor;
            }
        }
    }

    public void ResetAllHilightedLines()
    {
        if (gameObject.activeSelf)
        {
            for (var i = 0; i < this.count; ++i)
            {
                if (namesText[i].IsActive())
                {
                    namesText[i].color = defaultColor;
                    namesText[i].fontSize = 18f;
                    lightObj.SetActive(false);
                    if (this.chosenProfile == (this.minLine + i))
                    {
                        // The selected line is drawn at size 19 in chosenColor, and every other
                        // active line at 18 in the default colour.
                        namesText[i].fontSize = 19f;
                        namesText[i].color = chosenColor;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hides every text line, then fills up to the smaller of namesText.Length and names.Count from
    /// offset ind.
    /// </summary>
    public void UpdatePageLines(int ind)
    {
        this.minLine = ind;
        var c = namesText.Length;
        for (var i = 0; i < c; ++i)
        {
            namesText[i].gameObject.SetActive(false);
        }
        int shownCount = c;
        if (names.Count < shownCount)
        {
            shownCount = names.Count;
        }

        for (var i = 0; i < shownCount; ++i)
        {
            namesText[i].text = names[ind + i];
            namesText[i].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Skips empty and disabled slots. With only slots 0 and 2 in use, names holds two names and
    /// indexes is {0, 2}.
    /// </summary>
    public void GenerateProfilesList()
    {
        names.Clear();
        indexes.Clear();
        int c = s_SaveData.max;
        for (var i = 0; i < c; ++i)
        {
            if ((s_SaveData.players[i] != null) && (s_SaveData.players[i].enabled))
            {
                names.Add(s_SaveData.players[i].playername);
                indexes.Add(i);
            }
        }

        UpdatePageLines(0);
    }

    private void UpdateButtons()
    {
        // Choose and delete are usable only while a line is selected.
        if (this.chosenProfile == -1)
        {
            sBtn_choose.SetEnabled(false);
            sBtn_delete.SetEnabled(false);
        }
        else
        {
            sBtn_choose.SetEnabled(true);
            sBtn_delete.SetEnabled(true);
        }
    }

    public void ChooseCurrent()
    {
        if (this.chosenProfile >= 0)
        {
            // The chosen slot is moved to first place, so the player is loaded from slot 0 before
            // all profiles are saved.
            s_SaveData.MoveToFirstPlace(this.indexes[this.chosenProfile]);
            s_Player.Load(0);
            s_SaveData.SaveAllProfiles();
            this.Close();
            s_MM_GUI.instance.welcomeMessage.GetComponent<s_WelcomeMessage>().UpdatePlayerName();
        }
    }

    public void DoDeleteCurrent()
    {
        if (this.chosenProfile >= 0)
        {
            s_SaveData.ClearProfileData(this.indexes[this.chosenProfile]);
            s_SaveData.LoadAllProfiles();
            GenerateProfilesList();
            if ((s_SaveData.GetProfilesCount() > 0) && (this.chosenProfile == 0))
            {
                ChooseCurrent();
                s_SaveData.LoadAllProfiles();
                GenerateProfilesList();
            }
            this.chosenProfile = -1;
            sVertTb.Init();
            UpdateButtons();
        }
    }

    public void CreateNew()
    {
        // Opens name entry only while s_SaveData allows another profile; otherwise a message
        // explains the limit.
        if (s_SaveData.CanCreateOneMoreProfile())
        {
            s_MM_GUI.instance.enterName.Open();
        }
        else
        {
            s_Common.instance.ShowMessage(s_Common.instance.messages.profilesCount);
        }
    }

    public void DeleteCurrent()
    {
        if (this.chosenProfile >= 0)
        {
            s_Common.instance.ShowMessage(s_Common.instance.messages.deleteProfile);
        }
    }
}
