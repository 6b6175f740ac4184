/*
 * Runs a step-by-step tutorial made of s_Tut_Object panels, shown one at a time. On Start the
 * component registers itself as the static instance, hides every panel, and gives each panel its
 * text from the s_Text list chosen by tutorialName. CheckForTutorial opens the first panel,
 * Continue moves through the stages, and Finish destroys the object after the last stage. While
 * isTutorialNow is above 0, CheckForTutorialAction lets the current panel accept or refuse a
 * player action.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class s_Tutorial : MonoBehaviour {
    public TTutorialName tutorialName;
    /// <summary>
    /// The number of panels, taken from sTutObjs.Length in CloseAllTutObjs.
    /// </summary>
    private int count;
    /// <summary>
    /// Index of the panel being shown; -1 means none, which disables action checks.
    /// </summary>
    public int stage = -1;
    public s_Tut_Object[] sTutObjs;

    public static s_Tutorial instance = null;

    /// <summary>
    /// Opens only outside edit mode, with tutorials enabled and an instance present. On the Map
    /// scene it also requires s_Player.levels[0] to be 0 or less; on other scenes it opens without
    /// that check.
    /// </summary>
    public static void CheckForTutorial() {
        if (!s_Common.editLevelMode) {
            if (s_SaveData.tutorial) {
                if (s_Tutorial.instance != null) {
                    if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Map") {
                        if (s_Player.levels[0] <= 0) {
                            s_Tutorial.instance.Open();
                        }
                    }
                    else {
                        s_Tutorial.instance.Open();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The instance is set here, so CheckForTutorial finds this tutorial only after Start has run.
    /// </summary>
    void Start () {
        Initialize();
    }

    private void AssignTutObjs(List<txt_Message> txtTuts) {
        count = sTutObjs.Length;
        // Texts are assigned only when the list has at least as many entries as there are panels.
        // A shorter list leaves every panel without new text, while count still equals the panel
        // count.
        if (count <= txtTuts.Count) {
            for (int i = 0; i < count; i++) {
                sTutObjs[i].AssignText(txtTuts[i]);
                sTutObjs[i].gameObject.SetActive(false);
            }
        }
    }

    private void Initialize() {
        s_Tutorial.instance = this;
        CloseAllTutObjs();
        switch (tutorialName) {
            case TTutorialName.Map:
                AssignTutObjs(s_Text.tutorial_map);
                break;
            case TTutorialName.Match:
                AssignTutObjs(s_Text.tutorial_match);
                break;
            case TTutorialName.Cat2:
                AssignTutObjs(s_Text.tutorial_cat2);
                break;
            case TTutorialName.Bubble:
                AssignTutObjs(s_Text.tutorial_bubble);
                break;
            case TTutorialName.Keys:
                AssignTutObjs(s_Text.tutorial_keys);
                break;
            case TTutorialName.KeysColor:
                AssignTutObjs(s_Text.tutorial_keyscolor);
                break;
            case TTutorialName.Chains:
                AssignTutObjs(s_Text.tutorial_chains);
                break;
            case TTutorialName.Lifts:
                AssignTutObjs(s_Text.tutorial_lifts);
                break;
            case TTutorialName.Figure:
                AssignTutObjs(s_Text.tutorial_figure);
                break;
            case TTutorialName.Boxes:
                AssignTutObjs(s_Text.tutorial_boxes);
                break;
            case TTutorialName.WallsAndBomba:
                AssignTutObjs(s_Text.tutorial_wallsandbomba);
                break;
            case TTutorialName.Arrows:
                AssignTutObjs(s_Text.tutorial_arrows);
                break;
            case TTutorialName.Fireworks:
                AssignTutObjs(s_Text.tutorial_fireworks);
                break;
            case TTutorialName.Cat4:
                AssignTutObjs(s_Text.tutorial_cat4);
                break;
            case TTutorialName.Chainlightning:
                AssignTutObjs(s_Text.tutorial_chainlightning);
                break;
            case TTutorialName.Cat5:
                AssignTutObjs(s_Text.tutorial_cat5);
                break;
            case TTutorialName.Cat3:
                AssignTutObjs(s_Text.tutorial_cat3);
                break;
            case TTutorialName.SeaNestlings:
                AssignTutObjs(s_Text.tutorial_seanestlings);
                break;
            case TTutorialName.Cat1:
                AssignTutObjs(s_Text.tutorial_cat1);
                break;
            case TTutorialName.Fire:
                AssignTutObjs(s_Text.tutorial_fire);
                break;
            case TTutorialName.Paint:
                AssignTutObjs(s_Text.tutorial_paint);
                break;
            case TTutorialName.Snow:
                AssignTutObjs(s_Text.tutorial_snow);
                break;
            case TTutorialName.Crows:
                AssignTutObjs(s_Text.tutorial_crows);
                break;
            case TTutorialName.BoundedCrows:
                AssignTutObjs(s_Text.tutorial_bounded_crows);
                break;
            case TTutorialName.Gates:
                AssignTutObjs(s_Text.tutorial_gates);
                break;
            case TTutorialName.Boss:
                AssignTutObjs(s_Text.tutorial_boss);
                break;
            case TTutorialName.Logic:
                AssignTutObjs(s_Text.tutorial_logic);
                break;
            case TTutorialName.TaskHint0:
                AssignTutObjs(s_Text.tutorial_task_hint_0);
                break;
        }
    }

    /// <summary>
    /// With no panels nothing opens, and stage stays -1.
    /// </summary>
    public void Open() {
        if (count >= 1) {
            sTutObjs[0].Open();
            stage = 0;
        }
    }

    /// <summary>
    /// Resetting stage first makes action checks pass through until the object is gone;
    /// isTutorialNow is also cleared here.
    /// </summary>
    public void Finish() {
        this.stage = -1;
        Destroy(this.gameObject);
        s_Common.isTutorialNow = 0;
    }

    /// <summary>
    /// With count 3 and stage 2, Continue(true, true) moves stage to 3, past the last index, so the
    /// tutorial finishes. Continue(false, false) at stage 1 just hides all panels and keeps stage
    /// at 1.
    /// </summary>
    public void Continue(bool showNew, bool incStage) {
        if (incStage){
            stage++;
        }
        if (stage <= count - 1) {
            CloseAllTutObjs();
            if (showNew) {
                sTutObjs[stage].Open();
            }
        }
        else {
            this.Finish();
        }
    }

    private void CloseAllTutObjs() {
        count = sTutObjs.Length;
        for (int i = 0; i < count; i++) {
            sTutObjs[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The action is allowed by default. Only with a tutorial running and a valid stage does the
    /// current panel's CheckAction decide; it receives the platform and the button, either of which
    /// may be null through the overloads below.
    /// </summary>
    public static bool CheckForTutorialAction(TTutorialAction iAction, s_Platform iPl, s_Button iBtn) {
        bool result = true;
        if (s_Common.isTutorialNow > 0) {
            if (s_Tutorial.instance != null) {
                if (s_Tutorial.instance.stage >= 0 && s_Tutorial.instance.sTutObjs[ s_Tutorial.instance.stage ] != null) {
                    result = s_Tutorial.instance.sTutObjs[ s_Tutorial.instance.stage ].CheckAction(iAction, iPl, iBtn);
                }
            }
        }
        return result;
    }

    public static bool CheckForTutorialAction(TTutorialAction iAction) {
        return CheckForTutorialAction(iAction, null, null);
    }

    public static bool CheckForTutorialAction(TTutorialAction iAction, s_Platform iPl) {
        return CheckForTutorialAction(iAction, iPl, null);
    }

    public static bool CheckForTutorialAction(TTutorialAction iAction, s_Button iBtn) {
        return CheckForTutorialAction(iAction, null, iBtn);
    }
}
