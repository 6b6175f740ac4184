/*
 * Checks start-up through Play: saved profiles reloaded on Restart, the boot chain from the splash
 * logos through loading to the main menu, and the first-run menu with its exit question. The boot
 * test builds a data folder with NewRoot and starts the program with Play.Boot, so it waits at the
 * first logo instead of running past the splash.
 */
using System.IO;
using Xunit;

// Jobs 1 to 3: start-up, the boot chain and the main menu.
public class StartTests
{
    [Fact]
    public void ProfilesSavedInTheirSlotsAreLoadedAndTheFirstIsThePlayer()
    {
        // Anna is created first and Bob second, so Bob should be the player after the restart.
        var play = new Play().Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok");
        play.Do("click WelcomeMessage", "click ChooseProfile/Create", "type \b\b\b\b\b\bBob", "click EnterName/Ok");
        var next = play.Restart();
        Assert.True(next.Shows("player Bob, profiles 2"));
        // Anna is loaded into index 1, behind Bob.
        Assert.Equal("Anna", s_SaveData.players[1].playername);
        // With the second profile saved, the slot file p14.sav exists.
        Assert.True(File.Exists(Path.Combine(s_SaveData.GetCrossPlatformAppDataPath(), "p14.sav")));
    }
}

public class BootAndMenuTests
{
    // Two custom logos, and external texts that fail to load (no <?xml ...?> line): the failure is
    // logged and the bundled texts stay.
    [Fact]
    public void BootChainShowsEachLogoWhichAClickSkipsThenTheLoadingProgressOnTheWayToTheMenu()
    {
        string root = Play.NewRoot();
        var png = new byte[33];
        // The same 33 bytes, the fixed prefix followed by zeros, are written as both custom logos.
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 }.CopyTo(png, 0);
        Directory.CreateDirectory(Path.Combine(root, "Logos"));
        File.WriteAllBytes(Path.Combine(root, "Logos", "logo_0.png"), png);
        File.WriteAllBytes(Path.Combine(root, "Logos", "logo_1.png"), png);
        Play.Write(root, "Localization/Text.xml", "<Texts><MainMenu><Start_button text=\"Go\"><parameters/></Start_button></MainMenu></Texts>");
        var play = Play.Boot(Path.Combine(root, "Data"));
        // The boot prints ChangeResolution on its way and stops on the splash showing logo_0.
        Assert.True(play.Printed("+ scene ChangeResolution") && play.Shows("scene SplashScreen") && play.Shows("image logo_0"));
        Assert.Contains(UnityEngine.EngineHost.Messages, m => m.StartsWith("s_Text.OnRuntimeMethodLoad: "));
        // A click skips to the next logo.
        play.Do("click");
        Assert.True(play.Shows("image logo_1") && !play.Shows("image logo_0"));
        // A command the splash can't take lets it play on to the menu.
        play.Do("type Anna");
        Assert.True(play.Printed("+ image studio_logo") && play.Printed("* effect cydatec") && play.Printed("+ text Loading/progress: 100%"));
        // The menu keeps the bundled Play caption. Typing without backspaces appends to the
        // default, giving "PlayerAnna".
        Assert.True(play.Shows("scene MainMenu") && play.Shows("text MM_GUI/Play: Play") && play.Shows("text EnterName/name: PlayerAnna"));
    }

    [Fact]
    public void FirstRunMenuAsksForAProfileAndCancelAsksBeforeQuitting()
    {
        var play = new Play();
        // With no profiles, both the chooser and the name entry are open, and the English logo is
        // the active one.
        Assert.True(play.Shows("state isChooseProfileNow=2") && play.Shows("state isEnterNameNow=2"));
        Assert.True(play.Shows("text MM_GUI/Exit: Exit") && play.Shows("music music_menu") && play.Shows("ambience ambience_menu"));
        Assert.True(s_MM_GUI.instance.logotip_en.activeSelf && !s_MM_GUI.instance.logotip_ru.activeSelf);
        // Once the profile exists, Cancel raises the exit question.
        play.Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok", "key Cancel");
        Assert.True(play.Shows("text Message/text: Exit the game?"));
        play.Do("click No");
        Assert.False(play.Shows("quit"));
        // Only Yes ends the program, shown by the quit line.
        play.Do("key Cancel", "click Yes");
        Assert.True(play.Shows("quit"));
    }
}
