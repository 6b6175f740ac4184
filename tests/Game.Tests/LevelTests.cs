/*
 * Opens levels through the Play host from grid text and follows a level from its opening to its
 * end, through turns, matches, spawns, losing, winning and the pause menu. After each pair of cell
 * picks the tests read the printed rows and status line, token counts and the static player, level
 * and save state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 8, 9, 13 and 14: a level played through the host's level scenes, and the rules a turn rests on.
public class LevelTests
{
    // A profile, then the level opened as the map opens it, built from this grid; with start, the
    // task popup (grids here have no dialog) is clicked away so the first objects appear.
    static Play Level(string grid, int level = 0, bool start = true) => Play.Level(grid, level, start);

    [Fact]
    public void LevelStartsWithItsAnimationThenDialogLinesAndTaskPopupThenTheFirstEggs()
    {
        // Level index 13 opens in Location_1 and is labelled Level 14. Without start, the first
        // dialog line is still up and the opening animation has already ended.
        var play = Level(LevelScene.DefaultGrid, 13, false);
        Assert.True(play.Shows("scene Location_1") && play.Shows("text Game_GUI/level: Level 14") && play.Shows("row 1: B1  B1  .   B2  A"));
        Assert.True(play.Shows("text Dialog/text: The cats are after our eggs again!") && play.Shows("score 0, moves 0, quest 1 of 1, gold task open"));
        Assert.Equal(0, s_Common.isStartLocationAnimation);
        play.Do("click");
        Assert.True(play.Shows("text Dialog/text: Then let's line up and fly away!"));
        play.Do("click");
        Assert.True(play.Shows("text Popup/mission: Charge all energy blocks") && play.Shows("text Popup/task: Win in 12 moves"));
        // Before the popup closes, one E4 is on the board; once it closes, E1 to E4 together come
        // to four.
        Assert.Equal(1, play.Count("E4"));
        play.Do("click");
        Assert.Equal(0, s_Common.isPopupNow);
        Assert.Equal(4, Enumerable.Range(1, 4).Sum(k => play.Count("E" + k)));
        Assert.True(play.Shows("text Game_GUI/task: 12") && play.Shows("music music_game_1"));
    }

    const string Turn = "task Moves 9\neggs 2\ncolors 0 0 0 0 0 1\nB1 B1 .  .  .\n.  E3 .  -  R\nB1 -  B2 -  .\n";

    // The path goes around birds and holes and over eggs.
    [Fact]
    public void ATurnWalksThePickedBirdAlongItsPathThenMatchesALineOrGrowsTheEggsAndAddsNew()
    {
        var play = Level(Turn).Do("cell 1 3", "over 3 1");
        // From 1,3 the path climbs to 1,2, crosses E3 at 2,2 and goes on to 3,2 and up to 3,1,
        // avoiding the - at 2,3.
        Assert.True(play.Shows("selected 1,3") && play.Shows("path 1,3 1,2 2,2 3,2 3,1"));
        play.Do("cell 5 3");   // no path reaches it
        Assert.Equal(0, s_Player.moves);
        Assert.Equal(1, s_Level.instance.GetObjectKind(1, 3));
        // B1 to 3,1 makes three B1 in row 1 for 45; the Moves 9 counter drops to 08, and a
        // matching turn leaves aiMoves at 0.
        play.Do("cell 1 3", "cell 3 1");
        Assert.True(play.Count("B1") == 0 && play.Shows("score 45, moves 1, quest 1 of 1, gold task open"));
        Assert.True(play.Shows("text Game_GUI/task: 08") && s_Player.birdsMatched[0] == 3 && s_Player.aiMoves == 0);
        int eggs = play.Count("E6");
        // B2 moved to 1,3 matches nothing, so each E6 counted before hatches into a B6, two new E6
        // appear and aiMoves becomes 1.
        play.Do("cell 3 3", "cell 1 3");
        Assert.Equal(2, s_Level.instance.GetObjectKind(1, 3));
        Assert.Equal(eggs, play.Count("B6"));
        Assert.Equal(2, play.Count("E6"));
        Assert.Equal(1, s_Player.aiMoves);
    }

    [Fact]
    public void LinesOfFiveAndFourScoreAndCountAndMatchingTurnsInARowMakeTheCombo()
    {
        var play = Level("eggs 0\nB1 B1 .  B1 B1\n.  .  B1 .  .\nB2 B2 .  B2 .\n.  .  B2 .  B3\nR  -  -  -  -\n");
        // B1 to 3,1 fills row 1 to five for 75 with combo 1; B2 to 3,3 then makes four in row 3
        // for 60 more, 135, and the second matching turn in a row raises the combo to 2.
        play.Do("cell 3 2", "cell 3 1");
        Assert.Equal(new[] { 75, 1, 0, 1 }, new[] { s_Player.levelScore, s_Player.award_Match5moves, s_Player.award_Match4moves, s_Player.maxCombo });
        play.Do("cell 3 4", "cell 3 3");
        Assert.Equal(new[] { 135, 1, 1, 2, 2 }, new[] { s_Player.levelScore, s_Player.award_Match5moves, s_Player.award_Match4moves,
            s_Player.maxCombo, s_Player.award_MaxCombo });
        play.Do("cell 5 4", "cell 5 1");
        Assert.Equal(0, s_Player.maxCombo);
    }

    [Fact]
    public void RandomObjectsSpawnWithinTheirLimitsAndAFullBoardLosesAndReplayReloads()
    {
        var play = Level("eggs 0\ncolors 0 0 0 0 0 1\nbounded 100 3 2\ncrows 100 2 9\nB1 .  .\n.  .  .\nR  -  B2\n");
        var lev = s_Level.instance;
        Assert.Equal(new[] { 2, 2 }, new[] { lev.GetBoundedBirdsCount(true), lev.GetCrowsCount(true) });
        // Exactly one cell is free at the start. Filling it, the turn's spawns add a third crow
        // and keep two bounded birds, and the full board loses with no medal saved.
        TPoint free = lev.GetAvailableMapCoords(false).Single();
        play.Do("cell 1 1", "cell " + free.X + " " + free.Y);
        Assert.Equal(new[] { 2, 3 }, new[] { lev.GetBoundedBirdsCount(true), lev.GetCrowsCount(true) });
        Assert.True(play.Shows("text ResultMessage/title: Game over") && play.Shows("result medal 0"));
        Assert.Equal(0, s_Player.levels[0]);
        play.Do("click Replay");
        Assert.True(play.Shows("scene Location_0") && play.Shows("row 1: B1  .   .") && play.Shows("score 0, moves 0, quest 1 of 1, gold task open"));
    }

    [Fact]
    public void WinningOpensTheResultWithTheMedalSavesItAndContinueGoesToTheMap()
    {
        // Moving A from 1,1 onto R at 3,1 wins in one move within the task's 3, earning medal 2,
        // which the save data for player 0 keeps.
        var play = Level("task Moves 3\nA . R\n").Do("cell 1 1", "cell 3 1");
        Assert.True(play.Shows("text ResultMessage/mission_state: Completed") && play.Shows("text ResultMessage/task_state: Completed"));
        Assert.True(play.Shows("result medal 2") && play.Shows("score 0, moves 1, quest 0 of 1, gold task done"));
        Assert.Equal(2, s_SaveData.players[0].levels[0]);
        play.Do("click Continue");
        Assert.Equal("Map", s_Loading.newScene);
    }

    [Fact]
    public void WinningTheLastLevelLeadsToTheOutroWhoseSkipGoesToTheCredits()
    {
        // Level 63 opens in Location_3; with Moves 0 the one move taken leaves the task not
        // completed and the medal at 1.
        var play = Level("task Moves 0\nA . R\n", 63).Do("cell 1 1", "cell 3 1");
        Assert.True(play.Shows("scene Location_3") && play.Shows("result medal 1") && play.Shows("text ResultMessage/task_state: Not completed"));
        // Continue marks the game finished in both the profile and the save and opens the outro;
        // Skip then goes to the credits, set to return to MainMenu.
        play.Do("click Continue");
        Assert.True(s_Player.gameWasFinished && s_SaveData.players[0].gameWasFinished);
        Assert.True(play.Shows("scene Story_Outro") && play.Shows("state isStoryNow=2"));
        play.Do("click Skip");
        Assert.True(play.Shows("scene Credits") && s_Credits.backScene == "MainMenu");
    }

    [Fact]
    public void PauseStopsTheGameAndItsMenuContinuesOpensOptionsAndAsksBeforeLeaving()
    {
        // Three clicks pass the opening lines and popup; Cancel then pauses with Time.timeScale at
        // 0, and Continue sets it back to 1.
        var play = Level(LevelScene.DefaultGrid, 0, false).Do("click", "click", "click", "key Cancel");
        Assert.True(play.Shows("state isIgmNow=2") && play.Shows("text IGM/Menu: Main menu") && Time.timeScale == 0f);
        play.Do("click Continue");
        Assert.True(s_Common.isIgmNow == 0 && Time.timeScale == 1f);
        play.Do("click Pause", "click Replay");
        Assert.True(play.Shows("text Message/text: Replay this level?"));
        // Options opens over the pause menu with both states at 2; Menu then Yes leaves for
        // MainMenu with time running again.
        play.Do("click No", "click Options");
        Assert.True(play.Shows("state isOptionsNow=2") && play.Shows("state isIgmNow=2"));
        play.Do("click Options/Close", "click Menu", "click Yes");
        Assert.True(play.Shows("scene MainMenu") && Time.timeScale == 1f);
    }
}
