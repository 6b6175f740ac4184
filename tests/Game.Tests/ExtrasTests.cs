/*
 * Starts the host program with command-line switches and follows it through menus, levels and the
 * editor, checking printed screen lines and the game's static state. Most tests first type the
 * name Anna and confirm it to make a profile. Tests that open a level set LevelScene.Grid before
 * the level command, and the clicks after it step through the level's opening.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 2's external files and job 21.
public class ExtrasTests
{
    [Fact]
    public void ExternalSoundsAndTextsReplaceTheBundledOnes()
    {
        string root = Play.NewRoot();
        Play.Write(root, "Sound And Music/Music/Menu.ogg", "ogg");
        Play.Write(root, "Sound And Music/Sfx/cydatec.ogg", "ogg");
        Play.Write(root, "Localization/Text.xml", "<?xml version=\"1.0\"?>\n<Texts><MainMenu>"
            + "<Start_button text=\"Go\"><parameters/></Start_button><Options_button text=\"Options\"><parameters/></Options_button>"
            + "<Exit_button text=\"Exit\"><parameters/></Exit_button><Welcome_message_1 text=\"Hello,\"><parameters/></Welcome_message_1>"
            + "<Welcome_message_2 text=\"Good luck!\"><parameters/></Welcome_message_2></MainMenu></Texts>");
        // The host looks for the files just written under the fresh root's Data folder; with
        // --external-sound the menu music comes from Menu.ogg, and music_map on the music tracks
        // stays null.
        var play = new Play(null, Path.Combine(root, "Data"), "--external-sound");
        // The Start_button text from the file labels the Play button, while the name prompt, which
        // the file leaves out, still shows its own title.
        Assert.True(play.Shows("text MM_GUI/Play: Go") && play.Shows("text EnterName/title: Enter your name"));
        Assert.True(play.Shows("music Menu"));
        Assert.Null(s_Audio.instance.music_tracks.music_map);
    }

    [Fact]
    public void Benchmark03SpawnsItsTextObjects()
    {
        new Play(null, null, "--benchmark");
        // Counts every host object carrying a TextMeshPro component after the benchmark switch;
        // twelve are expected.
        Assert.Equal(12, EngineHost.AllObjects.Count(o => o.GetComponent<TMPro.TextMeshPro>() != null));
    }
}

// Jobs 18 and 19: sound and keys.
public class SoundAndKeysTests
{
    /// <summary>
    /// Starts with the given switches, then types Anna and confirms the name, so each test begins
    /// with a profile.
    /// </summary>
    static Play Anna(params string[] options) => new Play(null, null, options).Do("type Anna", "click EnterName/Ok");

    [Fact]
    public void MusicAndAmbienceFollowTheScenesEffectsPlayAndThePauseMutesThem()
    {
        var play = Anna().Do("click Options");
        Assert.True(play.Printed("* effect sfx_button_click"));
        LevelScene.Grid = LevelScene.DefaultGrid;
        Assert.Null(Program.Command("level 0"));
        while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Location_0") EngineHost.Step();
        // The 25 further steps leave both ambience tracks mid-fade, which the volume ranges below
        // check.
        EngineHost.Step(25);
        // The menu's ambience fades out while the location's fades in, one unit a second.
        AudioSource[] amb = s_Audio.instance.ambience.ambience;
        AudioSource now = amb[s_Audio.instance.ambience.index], before = amb[1 - s_Audio.instance.ambience.index];
        Assert.True(now.clip.name == "ambience_game_0" && now.volume > 0.4f && now.volume < 0.6f);
        Assert.True(before.clip.name == "ambience_menu" && before.isPlaying && before.volume < 0.6f);
        play.Screen = Program.Run(play.Screen);
        Assert.True(play.Shows("music music_game_0") && !before.isPlaying);
        // Three clicks step through the level's opening, then Cancel pauses it: the music is shown
        // low-pass and the location ambience stops until Continue.
        play.Do("click", "click", "click", "key Cancel");
        Assert.True(play.Shows("music music_game_0 (low-pass)") && !now.isPlaying);
        play.Do("click IGM/Continue");
        Assert.True(play.Shows("music music_game_0") && now.isPlaying);
    }

    [Fact]
    public void CancelGoesBackAndFire3HidesTheInterfaceInScreenshotMode()
    {
        var play = Anna("--screenshot-mode");
        s_Player.levels[0] = 1;
        // In screenshot mode each Fire3 toggles the interface: the first hides the map's title and
        // status line, the second brings them back.
        play.Do("click Play", "key Fire3");
        Assert.False(play.Shows("text Map_GUI/title: Map") || play.Shows("map medals 10, player at Level_2"));
        play.Do("key Fire3");
        Assert.True(play.Shows("text Map_GUI/title: Map") && play.Shows("map medals 10, player at Level_2"));
        play.Do("key Cancel");
        Assert.True(play.Shows("scene MainMenu"));
        LevelScene.Grid = LevelScene.DefaultGrid;
        play.Do("level 0", "click", "click", "click", "key Fire3");
        Assert.False(play.Shows("text Game_GUI/level: Level 1") || play.Screen.Exists(l => l.StartsWith("row ")));
        play.Do("key Fire3");
        Assert.True(play.Shows("text Game_GUI/level: Level 1"));
    }
}

// Job 16: the tutorial.
public class TutorialTests
{
    /// <summary>
    /// Steps run in order: pick 5,3, move it to 3,1, then a plain click. That move puts B1 at 3,1
    /// beside the two B1 of row 1, a line of three worth 45.
    /// </summary>
    const string Grid = "task Moves 12\neggs 0\ntutorial Match\nstep LevelClick 5,3\nstep LevelClick 3,1\nstep Click\n"
        + "B1 B1 . B2 A\n. . . . .\nB2 . - . B1\n. . . . .\nB3 B3 . E4 R\n";

    [Fact]
    public void LevelTutorialShowsItsStepsWithArrowsAndLetsOnlyTheirClicksThrough()
    {
        var play = new Play().Do("type Anna", "click EnterName/Ok");
        LevelScene.Grid = Grid;
        play.Do("level 0", "click");
        Assert.True(play.Shows("text Tutorial_0/text: Click a bird to pick it.") && play.Shows("arrow over 5,3"));
        play.Do("cell 1 1");
        Assert.False(play.Shows("selected 1,1"));
        play.Do("cell 5 3");
        Assert.True(play.Shows("selected 5,3") && play.Shows("arrow over 3,1") && play.Shows("text Tutorial_1/text: Now click a free platform to move it there."));
        play.Do("cell 3 1");
        Assert.True(play.Shows("score 45, moves 1, quest 1 of 1, gold task open") && play.Shows("state isTutorialNow=2"));
        play.Do("click");
        // The closing click ends the tutorial: isTutorialNow returns to 0 and its instance is
        // gone.
        Assert.Equal(0, s_Common.isTutorialNow);
        Assert.True(s_Tutorial.instance == null);
    }

    [Fact]
    public void MapTutorialHoldsBackOtherButtonsAndTheCheckboxTurnsTutorialsOff()
    {
        var play = new Play().Do("type Anna", "click EnterName/Ok", "click Play", "click Menu");
        Assert.True(play.Shows("scene Map") && play.Shows("text Tutorial_0/text: Click a level on the map to play it."));
        play.Do("click Options");
        // Options stays closed while the map tutorial waits for a level click.
        Assert.False(play.Shows("state isOptionsNow=2"));
        play.Do("click Level_1");
        Assert.True(play.Shows("scene Location_0"));
        // Past the level's opening, a Tutorial click in the pause menu's options turns tutorials
        // off before play resumes, so the same grid later lets 1,1 be picked.
        play.Do("click", "click", "click", "key Cancel", "click IGM/Options", "click Tutorial", "click Options/Close", "click IGM/Continue");
        LevelScene.Grid = Grid;
        play.Do("level 0", "click", "cell 1 1");
        Assert.True(play.Shows("selected 1,1") && !play.Shows("state isTutorialNow=2"));
    }
}

// Job 20: the level editor mode.
public class EditorTests
{
    [Fact]
    public void EditorPlacesAndRemovesTheChosenObjectAndShowsOrHidesPlatforms()
    {
        var play = new Play(null, null, "--edit", "3").Do("type Anna", "click EnterName/Ok");
        LevelScene.Grid = "B1 . A\n. - R\n";
        play.Do("level 0", "cell 2 1", "cell 1 1");
        // Both clicks placed the chosen object, B4, over the bird and the empty cell; no game
        // instance runs in editor mode.
        Assert.True(play.Shows("row 1: B4  B4  A") && s_Game.instance == null);
        // Clicking 2,1 again takes its B4 away; Fire2 over a cell toggles its platform, turning
        // 2,2 from - to . and 1,1 to - with its B4 gone.
        play.Do("cell 2 1", "over 2 2", "key Fire2", "over 1 1", "key Fire2");
        Assert.True(play.Shows("row 1: -   .   A") && play.Shows("row 2: .   .   R"));
        s_Editor.objIndex = 99;
        play.Do("cell 2 1");
        Assert.True(play.Shows("row 1: -   B99 A"));
        // A box takes its own ground, and gives it back when taken away, replaced or hidden.
        s_Editor.objIndex = 59;
        play.Do("cell 1 2", "cell 1 2", "cell 2 2", "over 2 2", "key Fire2", "cell 1 2");
        s_Editor.objIndex = 3;
        play.Do("cell 1 2");
        Assert.True(play.Shows("row 1: -   B99 A") && play.Shows("row 2: B4  -   R"));
        Assert.Empty(EngineHost.Messages);
    }
}
