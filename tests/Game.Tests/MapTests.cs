/*
 * Drives the game through Play from a fresh profile named Anna and checks the map, awards, credits
 * and story scenes against the screen lines and printed output the host reports. Each test sets
 * static player state, such as s_Player levels, award counters or flags, after the profile exists
 * and before the click that opens the scene that reads it. Menu builds the profile, and Won is a
 * level grid that the tests finish with one move.
 */
using UnityEngine;
using Xunit;

// Jobs 7, 15 and 17 and the menu's Play: the map, awards, credits and story scenes.
public class MapTests
{
    /// <summary>
    /// Six backspaces erase the default name "Player" before Anna is typed. Compare StartTests,
    /// where typing without them gives "PlayerAnna".
    /// </summary>
    static Play Menu() => new Play().Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok");

    const string Won = "eggs 0\nA . R\n";   // a level won by its first move: cell 1 1, cell 3 1

    [Fact]
    public void MapShowsMedalsAndThePlayerAndAClickedLevelOpensItsLocation()
    {
        var play = Menu();
        // Levels 0 to 12 get medal 2 when the index is a multiple of 3, else 1, giving
        // "2112112112112". The map adds the first unplayed level as 0, which makes the fourteen
        // medals asserted next, with the player on Level_14.
        for (int i = 0; i < 13; i++) s_Player.levels[i] = i % 3 == 0 ? 2 : 1;
        play.Do("click Play");
        Assert.True(play.Shows("map medals 21121121121120, player at Level_14"));
        // Only one level past the played ones is drawn, so Level_15 is absent.
        Assert.Null(Program.FindShown("Level_15"));
        play.Do("over Level_14");
        Assert.True(play.Shows("text panel/number: 14"));
        play.Do("click Level_14");
        // The clicked Level_14 is stored zero-based as 13, and the scene to load is taken from
        // s_Loading.newScene.
        Assert.Equal(13, s_Player.level);
        Assert.Equal(1, s_LevelsList.loadLevel);
        Assert.Equal("Location_1", s_Loading.newScene);
    }

    [Fact]
    public void FinishedGameShowsEveryMedalAndNoPlayerUnlessTheLastLevelIsEmpty()
    {
        var play = Menu();
        // All 64 levels hold a medal and the game is flagged finished, so the map shows every
        // medal and no player position.
        for (int i = 0; i < 64; i++) s_Player.levels[i] = 1;
        s_Player.gameWasFinished = true;
        play.Do("click Play");
        Assert.True(play.Shows("map medals " + new string('1', 64)));
        play.Do("click Menu");
        // Emptying the last level while the flag is set makes the next map opening clear
        // gameWasFinished and put the player back on Level_64.
        s_Player.levels[63] = 0;
        play.Do("click Play");
        Assert.False(s_Player.gameWasFinished);
        Assert.True(play.Shows("map medals " + new string('1', 63) + "0, player at Level_64"));
    }

    [Fact]
    public void AwardsWindowShowsValuesAndMedalsAndScrolls()
    {
        var play = Menu();
        s_Player.levels[0] = 2;
        s_Player.award_MaxCombo = 15;
        play.Do("click Play", "click Awards");
        // Award values read current progress over the next threshold. Award_4 reads the max combo
        // of 15 as 15/30, and Award_0 reads 1/25 with one level at medal 2.
        Assert.True(play.Shows("text Award_4/value: 15/30") && play.Shows("text Award_0/value: 1/25"));
        Assert.True(play.Shows("awards medals 0000200000, scrolled 0"));
        // One click on the scrollbar moves the list from 0 to 3, and the medal string stays the
        // same.
        play.Do("click Awards/Scrollbar");
        Assert.True(play.Shows("awards medals 0000200000, scrolled 3"));
        play.Do("click Awards/Close", "click Options");
        // Closing the awards window sets its state back to 0, so Options can open and reach state
        // 2.
        Assert.Equal(0, s_Common.isAwardsNow);
        Assert.True(play.Shows("state isOptionsNow=2"));
    }

    // Saved progress: fourteen lines of five, and crows' heads past the last threshold of an award
    // that never raises a pop-up; a line of five passes two thresholds at once.
    [Fact]
    public void NewAwardsPassTheirThresholdsOneMedalAtATimeAndTheProfileKeepsThem()
    {
        var play = Menu();
        (s_Player.award_Match5moves, s_Player.award_CrownsKilled) = (14, 100);
        LevelScene.Grid = "eggs 0\nB1 B1 .  B1 B1\nA  .  B1 .  R\n";
        play.Do("level 0", "click", "cell 3 2", "cell 3 1");
        Assert.True(play.Printed("+ text NewAward/value: 5") && play.Printed("+ text NewAward/value: 15"));
        // Split gives one more part than there are separators, so subtracting 1 counts the popups:
        // exactly two, one per threshold.
        Assert.Equal(2, play.Output.Split("+ text NewAward/value: ").Length - 1);
        play.Do("cell 1 2", "cell 5 2");
        // The second line of five reaches no new threshold, so no NewAward appears in this
        // command's output.
        Assert.True(play.Shows("result medal 1") && !play.Output.Contains("NewAward"));
        // The medals won are kept: the next line of five, at the next start, raises none again.
        var next = play.Restart().Do("level 0", "click", "cell 3 2", "cell 3 1");
        Assert.True(next.Shows("score 75, moves 1, quest 1 of 1, gold task failed") && !next.Output.Contains("NewAward"));
    }

    [Fact]
    public void CreditsListTheTextsScrollAndGoBackToTheSceneThatOpenedThem()
    {
        var play = Menu().Do("click Options", "click Credits");
        // The credits open at the top, with the first title and the last name line both listed.
        Assert.True(play.Shows("scene Credits") && play.Shows("text Roll/title: Game") && play.Shows("text Roll/name: You, for playing"));
        // After 300 frames the roll has scrolled the title out of view.
        play.Do("frames 300");
        Assert.False(play.Shows("text Roll/title: Game"));
        play.Do("key Cancel");
        Assert.True(play.Shows("scene MainMenu"));
        // From a level's pause menu, where time stands still: the credits run and go back to the level.
        LevelScene.Grid = "eggs 0\nA . R\n";
        // The bare click removes the task popup, and Cancel then opens the in-game menu that leads
        // to Options and Credits.
        play.Do("level 0", "click", "key Cancel", "click IGM/Options", "click Credits");
        Assert.True(play.Shows("scene Credits") && play.Shows("state isCreditsNow=2"));
        // After the credits close, the level is still playable and can be won with Won's single
        // move.
        play.Do("click Credits/Close", "click", "cell 1 1", "cell 3 1");
        Assert.True(play.Shows("scene Location_0") && play.Shows("text ResultMessage/mission_state: Completed"));
    }

    // The stories wait for a click on Skip while they play.
    [Fact]
    public void StoriesPlayOnToWhereTheyEndTheIntroToTheMapTheOutroToTheCreditsThenTheMenu()
    {
        var play = Menu().Do("click Play");
        Assert.True(play.Shows("scene Story_intro") && play.Shows("text Scenes/Skip: Skip") && play.Printed("* effect intro"));
        // Without a Skip click the intro runs out within 600 frames and hands over to the map.
        play.Do("frames 600");
        Assert.True(play.Shows("scene Map"));
        LevelScene.Grid = Won;
        // Winning level 63, the last, makes Continue open the outro rather than the map.
        play.Do("level 63", "click", "cell 1 1", "cell 3 1", "click Continue");
        Assert.True(play.Shows("scene Story_Outro") && play.Shows("text Scenes/Skip: Skip"));
        play.Do("frames 600");
        Assert.True(play.Shows("scene Credits"));
        play.Do("key Cancel");
        Assert.True(play.Shows("scene MainMenu"));
    }

    [Fact]
    public void PlayGoesToTheIntroOnAFirstGameWhoseSkipGoesToTheMapElseStraightToTheMap()
    {
        var play = Menu().Do("click Play");
        Assert.True(play.Shows("scene Story_intro"));
        play.Do("click Skip");
        Assert.True(play.Shows("scene Map"));
        LevelScene.Grid = Won;
        // After a won level the first game is no longer new, so Play skips the intro. Output holds
        // only this command batch, which is why the Story_intro check is meaningful.
        play.Do("click Level_1", "click", "cell 1 1", "cell 3 1", "click Continue", "click Menu", "click Play");
        Assert.True(play.Shows("scene Map") && !play.Output.Contains("Story_intro"));
    }
}
