using UnityEngine;
using Xunit;

// Jobs 7, 15 and 17 and the menu's Play: the map, awards, credits and story scenes.
public class MapTests
{
    static Play Menu() => new Play().Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok");

    // Steps frames until the condition holds (at most n).
    static void StepUntil(System.Func<bool> done, int n = 2000)
    {
        for (int i = 0; i < n && !done(); i++) EngineHost.Step();
        Assert.True(done());
    }

    [Fact]
    public void MapShowsMedalsAndThePlayerAndAClickedLevelOpensItsLocation()
    {
        var play = Menu();
        for (int i = 0; i < 13; i++) s_Player.levels[i] = i % 3 == 0 ? 2 : 1;
        play.Do("click Play");
        Assert.True(play.Shows("map medals 21121121121120, player at Level_14"));
        Assert.Null(Program.FindShown("Level_15"));
        play.Do("over Level_14");
        Assert.True(play.Shows("text panel/number: 14"));
        play.Do("click Level_14");
        Assert.Equal(13, s_Player.level);
        Assert.Equal(1, s_LevelsList.loadLevel);
        Assert.Equal("Location_1", s_Loading.newScene);
    }

    [Fact]
    public void FinishedGameShowsEveryMedalAndNoPlayerUnlessTheLastLevelIsEmpty()
    {
        var play = Menu();
        for (int i = 0; i < 64; i++) s_Player.levels[i] = 1;
        s_Player.gameWasFinished = true;
        play.Do("click Play");
        Assert.True(play.Shows("map medals " + new string('1', 64)));
        play.Do("click Menu");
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
        Assert.True(play.Shows("text Award_4/value: 15/30") && play.Shows("text Award_0/value: 1/25"));
        Assert.True(play.Shows("awards medals 0000200000, scrolled 0"));
        play.Do("click Awards/Scrollbar");
        Assert.True(play.Shows("awards medals 0000200000, scrolled 3"));
        play.Do("click Awards/Close", "click Options");
        Assert.Equal(0, s_Common.isAwardsNow);
        Assert.True(play.Shows("state isOptionsNow=2"));
    }

    [Fact]
    public void NewAwardsPassTheirThresholdsOneMedalAtATimeAndTheProfileKeepsThem()
    {
        var play = Menu();
        s_Player.award_MaxCombo = 6;
        s_Player.award_CrownsKilled = 100;
        s_Awards.CheckForNewAwards();
        Assert.Equal(0, s_Common.isNewAwardNow);
        s_Player.award_MaxCombo = 15;
        s_Awards.CheckForNewAwards();
        EngineHost.Step();
        Assert.Contains("text NewAward/value: 7", HostScreen.Snapshot());
        Assert.Equal(1, s_Player.awards[4]);
        StepUntil(() => HostScreen.Snapshot().Contains("text NewAward/value: 15"));
        Assert.Equal(2, s_Player.awards[4]);
        Assert.Equal(0, s_Player.awards[9]);
        s_Player.Save();
        play.Restart();
        Assert.Equal(2, s_Player.awards[4]);
        s_Awards.CheckForNewAwards();
        Assert.Equal(0, s_Common.isNewAwardNow);
    }

    [Fact]
    public void CreditsListTheTextsScrollAndGoBackToTheSceneThatOpenedThem()
    {
        var play = Menu().Do("click Options", "click Credits");
        Assert.True(play.Shows("scene Credits") && play.Shows("text Roll/title: Game") && play.Shows("text Roll/name: You, for playing"));
        EngineHost.Step(300);
        Assert.DoesNotContain("text Roll/title: Game", HostScreen.Snapshot());
        play.Do("key Cancel");
        Assert.True(play.Shows("scene MainMenu"));
        // From a level's pause menu, where time stands still: the credits run and go back to the level.
        LevelScene.Grid = "eggs 0\nA . R\n";
        play.Do("level 0", "click", "key Cancel", "click IGM/Options", "click Credits");
        Assert.True(play.Shows("scene Credits") && play.Shows("state isCreditsNow=2"));
        play.Do("click Credits/Close", "click", "cell 1 1", "cell 3 1");
        Assert.True(play.Shows("scene Location_0") && play.Shows("text ResultMessage/mission_state: Completed"));
    }

    [Fact]
    public void SkippingTheIntroGoesToTheMapAndTheOutroPlaysToTheCreditsThenTheMenu()
    {
        var play = Menu();
        Assert.Null(Program.Command("click Play"));
        StepUntil(() => s_Common.isStoryNow == 2);
        play.Do("click Skip");
        Assert.True(play.Shows("scene Map"));
        s_Loading.ChangeScene("Story_Outro");
        play.Do("frames 1");
        Assert.True(play.Shows("scene Credits") && s_Credits.backScene == "MainMenu");
        s_Loading.ChangeScene("Story_Outro");
        StepUntil(() => s_Common.isStoryNow == 2);
        play.Do("click Skip");
        Assert.True(play.Shows("scene Credits"));
    }

    [Fact]
    public void PlayGoesToTheIntroOnAFirstGameElseStraightToTheMap()
    {
        var play = Menu().Do("click Play");
        Assert.True(play.Shows("scene Map") && (object)s_Intro.instance != null);
        play.Do("key Cancel");
        s_Player.levels[0] = 1;
        s_Intro.instance = null;
        play.Do("click Play");
        Assert.True(play.Shows("scene Map") && (object)s_Intro.instance == null);
    }
}
