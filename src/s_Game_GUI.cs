/*
 * In-level HUD that shows the mission icon, the count of mission objects left, and a task icon
 * with its own counter. It also tracks time on timed levels and opens the pause menu. Start fills
 * the panel from s_LevelOptions and s_Player, and ShowPanel resumes or starts board generation
 * before the show animation plays. During play, UpdateTask0Value and UpdatePanelTask1 refresh the
 * counters; UpdatePanelTask1 also asks checkForTask1 whether the task has failed (1) or is done
 * (2) and plays the matching panel animation. In level edit mode, Start only plays the show
 * animation.
 */
using UnityEngine;
using TMPro;

public class s_Game_GUI : MonoBehaviour {

	public static s_Game_GUI instance = null;

	public Animation anim;
	public s_IGM sIGM;
	public GameObject optionsObj;
	public s_Popup sPopup;
	public s_Dialog sDialog;
	public s_ResultMessage sResultMsg;
	[HideInInspector]
	public bool timedLevel = false;
	private bool incTime = true;

	public GameObject levTxtObj;
	public TextMeshPro levTxt;

	public GameObject[] task_main_icons;
	public GameObject[] task_figure_icons;
	public GameObject[] task_gold_icons;
	public Sprite[] pTask_1_2_birds;
	public TextMeshPro task0txt;
	public TextMeshPro task1txt;

    // Panels task 1 animators
    public Animator bottomPanelAnim;

	// Buttons
	public s_Button sBtnTask;

	void Start() {
		if (s_Common.editLevelMode) {
			anim.Play("game_gui_show");
		}
		else {
			instance = this;
			s_Text.AssignText(this.levTxtObj,s_Text.level_title);
			this.UpdateTasksInfo();
			if (s_Level.instance.sLevOpt.mission != TMission.Boss) {
				this.UpdateTask0Value(s_Player.quest_objects_left);
				this.task1txt.text = this.UpdateTask1Value(s_Level.instance.sLevOpt.task.value);
			}
			int curLev = s_Player.level + 1;
			levTxt.text = s_Text.level_title.text + " " + curLev;
			s_Level lev = s_Level.instance;
			if (lev != null)
				this.sDialog.dialogIndex = lev.sLevOpt.dialogIndex;
			this.timedLevel = false;
			// A level is timed when its 1-based number appears in the first row of
			// s_Awards.award2values.
			int rowLength = s_Awards.award2values.GetLength(1);
			int i;
			for (i = 0;i < rowLength;i++) {
				if (s_Awards.award2values[0,i] == s_Player.level + 1)
					this.timedLevel = true;
			}
		}
		if (s_Award_New.instance != null)
			s_Award_New.instance.UpdateParent();
	}

	void Update() {
		// incTime stays false while an IncTime coroutine runs, so only one second is counted at a
		// time.
		if (this.timedLevel && s_Common.CheckMouseBlock() && this.incTime) {
			this.incTime = false;
			StartCoroutine(this.IncTime());
		}
	}

	System.Collections.IEnumerator IncTime() {
		// The second is added before the wait, so levelTime already includes the second being
		// started. WaitForSeconds runs on scaled time, so it does not finish while s_IGM.Open
		// holds Time.timeScale at 0.
		s_Player.levelTime++;
		yield return new WaitForSeconds(1);
		this.incTime = true;
	}

	public void ShowPanel() {
		if (s_Game_GUI.instance == null)
			s_Game_GUI.instance = this;
		// A board that already has a figure only restarts that figure's animation. Otherwise new
		// objects and cats are generated and the tutorial check runs.
		if (s_Game.instance.figureInstance != null)
			s_Game.instance.figureInstance.StartAnimation();
		else {
			s_Game.instance.GenerateNewObjects();
			s_Game.instance.GenerateNewCats();
			s_Tutorial.CheckForTutorial();
		}
		anim.Play("game_gui_show");
	}
	 
	public void Pause() {
		this.sIGM.Open();
	}

	public void UpdateTask0Value(int value) {
		string result;
		// Values of 9 or less get a leading zero, so 7 shows as 07 and 12 as 12.
		if (value <= 9)
			result = "0" + value;
		else
			result = value.ToString();
		task0txt.text = result;
		// Every counter update also asks s_Game whether the level can finish.
		s_Game.instance.CheckForFinishLevel();
	}

	public string UpdateTask1Value(int value) {
		string result;
		if (value <= 9)
			result = "0" + value;
		else
			result = value.ToString();
		return result;
	}

	void UpdateTasksInfo() {
		if (s_Common.editLevelMode)
			return;
		if (s_LevelOptions.instance == null)
			s_LevelOptions.instance = GameObject.Find("LevelObject").GetComponent<s_LevelOptions>();
		s_LevelOptions sLevOpt = s_LevelOptions.instance;
		this.task0txt.gameObject.SetActive(true);
		int nCount = 0, n = 0;
		// MAIN MISSION
		nCount = this.task_main_icons.Length;
		// All icons are hidden first, so only the ones chosen below stay visible.
		for (n = 0;n < nCount;n++) {
			if (this.task_main_icons[n] != null)
				this.task_main_icons[n].SetActive(false);
		}
		// FIGURE MISSION
		nCount = this.task_figure_icons.Length;
		for (n = 0;n < nCount;n++) {
			if (this.task_figure_icons[n] != null)
				this.task_figure_icons[n].SetActive(false);
		}
		// REGULAR TASKS
		nCount = this.task_gold_icons.Length;
		for (n = 0;n < nCount;n++) {
			if (this.task_gold_icons[n] != null)
				this.task_gold_icons[n].SetActive(false);
		}

		// Each mission enables one icon by a fixed index. Snowman and Figure also hide the
		// objects-left counter, and Figure picks its icon by missionKind.
		if (sLevOpt.mission == TMission.EnergyBlocks)
			this.task_main_icons[0].SetActive(true);
		else if (sLevOpt.mission == TMission.Nestlings)
			this.task_main_icons[1].SetActive(true);
		else if (sLevOpt.mission == TMission.SeaNestlings)
			this.task_main_icons[2].SetActive(true);
		else if (sLevOpt.mission == TMission.Fire)
			this.task_main_icons[3].SetActive(true);
		else if (sLevOpt.mission == TMission.Boxes)
			this.task_main_icons[4].SetActive(true);
		else if (sLevOpt.mission == TMission.Boss)
			this.task_main_icons[5].SetActive(true);
		else if (sLevOpt.mission == TMission.Snowman) {
			this.task0txt.gameObject.SetActive(false);
			this.task_main_icons[6].SetActive(true);
		}
		else if (sLevOpt.mission == TMission.Figure) {
			this.task0txt.gameObject.SetActive(false);
			this.task_figure_icons[sLevOpt.missionKind].SetActive(true);
		}
		// The task icon is indexed by the numeric value of TTaskName, so task_gold_icons must
		// follow the enum order. For BirdsFlyAway, the sprite is swapped according to
		// additionalValue.
		int ind = (int)sLevOpt.task.name;
		this.task_gold_icons[ind].SetActive(true);
		if (sLevOpt.task.name == TTaskName.BirdsFlyAway)
			this.task_gold_icons[ind].GetComponent<SpriteRenderer>().sprite = this.pTask_1_2_birds[sLevOpt.task.additionalValue];
		// For these task kinds the second counter text is hidden.
		if (sLevOpt.task.name == TTaskName.NoNewObjects || sLevOpt.task.name == TTaskName.NoBonuses || sLevOpt.task.name == TTaskName.OnlyMatch3
        || sLevOpt.task.name == TTaskName.OnlyMatch4 || sLevOpt.task.name == TTaskName.NoJumpCats || sLevOpt.task.name == TTaskName.DontMatchCats) {
			this.task1txt.gameObject.SetActive(false);
        }
		else {
			this.task1txt.gameObject.SetActive(true);
		}
	}

	public void UpdatePanelTask1(bool iFinish) {
		s_Level lev = s_Level.instance;
		s_LevelOptions sLevOpt = lev.sLevOpt;
		TTask task = sLevOpt.task;
		int value = 0;
		// Limit tasks show what is left of task.value, clamped at 0; for example, a value of 20
		// after 23 moves shows 00. DestroyWalls, BoundedBirds and Crows show what remains on the
		// board, and ClearField shows a percentage.
		switch (sLevOpt.task.name) {
		case TTaskName.Moves:
			value = task.value - s_Player.moves;
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.NoNewObjects:
			value = task.value - s_Player.aiMoves;
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.BirdsFlyAway:
			value = task.value - s_Player.birdsMatched[task.additionalValue];
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.DestroyWalls:
			value = lev.GetWallsCount(3, false);
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.BoundedBirds:
			value = lev.GetBoundedBirdsCount(false);
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.MatchCats:
			value = task.value - s_Player.catsWereKilled;
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.NoBonuses:
			value = task.value - s_Player.bonusesUsed;
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.ClearField:
			value = lev.GetLevelCleanness();
			this.task1txt.text = this.UpdateTask1Value(value) + "%";
			break;
		case TTaskName.Crows:
			value = lev.GetCrowsCount(false);
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.OnlyMatch3:
			this.task1txt.text = string.Empty;
			break;
		case TTaskName.OnlyMatch4:
			this.task1txt.text = string.Empty;
			break;
		case TTaskName.NoJumpCats:
			value = task.value - s_Player.jumpCats;
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.FigureMoves:
			value = task.value - s_Player.figureMoved;
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		case TTaskName.DontMatchCats:
			value = task.value - s_Player.catsWereKilled;
			if (value < 0)
				value = 0;
			this.task1txt.text = this.UpdateTask1Value(value);
			break;
		}
		//***** CAN FINISH?
		if (s_Player.task1state == 0) {
			s_Player.task1state = this.checkForTask1(iFinish);
            switch (s_Player.task1state) {
            case 1:
                this.bottomPanelAnim.enabled = true;
                this.bottomPanelAnim.Play("task_1_uncomplete");
                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_task_panel, s_Audio.instance.clips.clip_task_panel[0]);
                break;
		    case 2:
                this.bottomPanelAnim.enabled = true;
                this.bottomPanelAnim.Play("task_1_complete");
                s_Audio.instance.PlaySfx(s_Audio.instance.sfx.sfx_task_panel, s_Audio.instance.clips.clip_task_panel[1]);
                break;
			}
		}
	}

	/// <summary>
	/// Returns 0 while undecided, 1 when failed and 2 when done. Limit tasks (Moves, NoNewObjects,
	/// BirdsFlyAway, NoBonuses, OnlyMatch3, OnlyMatch4, NoJumpCats, FigureMoves, DontMatchCats)
	/// fail as soon as the limit is broken and pass only when iFinish is true. Goal tasks
	/// (DestroyWalls, BoundedBirds, MatchCats, ClearField, Crows) pass as soon as the goal is
	/// reached and fail only at finish. For example, Moves with value 20 fails at move 21, and
	/// returns 2 if the level finishes at 18 moves.
	/// </summary>
	public int checkForTask1(bool iFinish) {
		int state = 0;
		s_Level lev = s_Level.instance;
		TTask task = lev.sLevOpt.task;
		switch (task.name) {
		case TTaskName.Moves:
			if (s_Player.moves > task.value)
				state = 1;
			else if (iFinish)
				state = 2;
			break;
		case TTaskName.NoNewObjects:
			if (s_Player.aiMoves > 0)
				state = 1;
			else if (iFinish)
				state = 2;
			break;
		case TTaskName.BirdsFlyAway:
			// Here task.value is a ceiling: reaching it with birds of kind additionalValue already
			// fails the task.
			if (s_Player.birdsMatched[task.additionalValue] >= task.value)
				state = 1;
			else if (iFinish)
				state = 2;
			break;
		case TTaskName.DestroyWalls:
			if (lev.GetWallsCount(3, false) <= 0)
				state = 2;
			else if (iFinish)
				state = 1;
			break;
		case TTaskName.BoundedBirds:
			if (lev.GetBoundedBirdsCount(false) <= 0)
				state = 2;
			else if (iFinish)
				state = 1;
			break;
		case TTaskName.MatchCats:
			if (s_Player.catsWereKilled >= task.value)
				state = 2;
			else if (iFinish)
				state = 1;
			break;
		case TTaskName.NoBonuses:
			if (s_Player.bonusesUsed > 0)
				state = 1;
			else if (iFinish)
				state = 2;
			break;
		case TTaskName.ClearField:
			if (lev.GetLevelCleanness() >= task.value)
				state = 2;
			else if (iFinish)
				state = 1;
			break;
		case TTaskName.Crows:
			if (lev.GetCrowsCount(false) <= 0)
				state = 2;
			else if (iFinish)
				state = 1;
			break;
		case TTaskName.OnlyMatch3:
			if (s_Player.noMatch3Moves > 0) {
				state = 1;
			}
			else if (iFinish)
				state = 2;
			break;
		case TTaskName.OnlyMatch4:
			if (s_Player.noMatch4Moves > 0) {
				state = 1;
			}
			else if (iFinish)
				state = 2;
			break;
		case TTaskName.NoJumpCats:
			if (s_Player.jumpCats > 0)
				state = 1;
			else if (iFinish)
				state = 2;
			break;
		case TTaskName.FigureMoves:
			if (s_Player.figureMoved > task.value)
				state = 1;
			else if (iFinish)
				state = 2;
			break;
		case TTaskName.DontMatchCats:
			if (s_Player.catsWereKilled > 0)
				state = 1;
			else if (iFinish)
				state = 2;
			break;
		}
		return state;
	}

}
