using System.IO;
using Xunit;

// Jobs 1 to 3: start-up, the boot chain and the main menu.
public class StartTests
{
    [Fact]
    public void SettingsSavedInTheOptionsComeBackAtTheNextStart()
    {
        var play = new Play().Do("type Anna", "click EnterName/Ok", "click Options", "click MusicVolume", "click Fullscreen", "click Options/Close");
        var next = play.Restart();
        Assert.Equal(0.5f, s_SaveData.music);
        Assert.False(s_SaveData.fullscreen);
        Assert.False(UnityEngine.Screen.fullScreen);
        Assert.Equal(1536, UnityEngine.Screen.width);
        Assert.True(next.Shows("volume music -16.5 dB, sound -2.8 dB"));
    }

    [Fact]
    public void ProfilesSavedInTheirSlotsAreLoadedAndTheFirstIsThePlayer()
    {
        var play = new Play().Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok");
        play.Do("click WelcomeMessage", "click ChooseProfile/Create", "type \b\b\b\b\b\bBob", "click EnterName/Ok");
        var next = play.Restart();
        Assert.True(next.Shows("player Bob, profiles 2"));
        Assert.Equal("Anna", s_SaveData.players[1].playername);
        Assert.True(File.Exists(Path.Combine(s_SaveData.GetCrossPlatformAppDataPath(), "p14.sav")));
    }

    [Fact]
    public void BundledTextsAreLoaded()
    {
        var play = new Play();
        Assert.True(play.Shows("text MM_GUI/Play: Play"));
        Assert.Equal("Player", s_Text.Default_Player_Name);
        Assert.False(string.IsNullOrEmpty(s_Text.txt_dialogs[0][0].text));
    }
}

public class BootAndMenuTests
{
    [Fact]
    public void BootChainShowsTheLogosAndTheLoadingProgressOnTheWayToTheMenu()
    {
        string root = Play.NewRoot();
        Directory.CreateDirectory(Path.Combine(root, "Logos"));
        var png = new byte[33];
        new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 64, 0, 0, 0, 32 }.CopyTo(png, 0);
        File.WriteAllBytes(Path.Combine(root, "Logos", "logo_0.png"), png);
        System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
        GameHost.Start(Path.Combine(root, "Data"));

        var scenes = new System.Collections.Generic.List<string>();
        bool logo = false, progress = false;
        int frames = 0;
        while (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "MainMenu" && frames++ < 2000)
        {
            UnityEngine.EngineHost.Step();
            var lines = HostScreen.Snapshot();
            if (!scenes.Contains(lines[0])) scenes.Add(lines[0]);
            progress |= lines.Exists(l => l.StartsWith("text Loading/progress: "));
            if (lines.Contains("image logo_0") && !logo)
            {
                logo = true;
                // Three clicks skip the logo's three stages.
                for (int i = 0; i < 3; i++)
                {
                    UnityEngine.EngineHost.Press("Fire1");
                    UnityEngine.EngineHost.Step();
                }
                Assert.DoesNotContain("image logo_0", HostScreen.Snapshot());
            }
        }
        Assert.Equal(new[] { "scene ChangeResolution", "scene SplashScreen", "scene Loading", "scene MainMenu" }, scenes);
        Assert.True(logo);
        Assert.True(progress);
    }

    [Fact]
    public void FirstRunMenuAsksForAProfileAndCancelAsksBeforeQuitting()
    {
        var play = new Play();
        Assert.True(play.Shows("state isChooseProfileNow=2") && play.Shows("state isEnterNameNow=2"));
        Assert.True(play.Shows("text MM_GUI/Exit: Exit") && play.Shows("music music_menu") && play.Shows("ambience ambience_menu"));
        Assert.True(s_MM_GUI.instance.logotip_en.activeSelf && !s_MM_GUI.instance.logotip_ru.activeSelf);
        play.Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok", "key Cancel");
        Assert.True(play.Shows("text Message/text: Exit the game?"));
        play.Do("click No");
        Assert.False(play.Shows("quit"));
        play.Do("key Cancel", "click Yes");
        Assert.True(play.Shows("quit"));
    }
}
