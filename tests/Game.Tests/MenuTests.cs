using System.IO;
using Xunit;

// Jobs 4 to 6: profiles, options and the message windows, from the main menu.
public class MenuTests
{
    [Fact]
    public void EnterNameCreatesTheProfileUnderTheTypedNameOrANumberedDefault()
    {
        var play = new Play().Do("type \b\b\b\b\b\bAnna", "key Return");
        Assert.True(play.Shows("text WelcomeMessage/title: Welcome, Anna") && play.Shows("player Anna, profiles 1"));
        Assert.True(File.Exists(Path.Combine(s_SaveData.GetCrossPlatformAppDataPath(), "p0.sav")));
        play.Do("click WelcomeMessage", "click ChooseProfile/Create", "click EnterName/Ok", "click WelcomeMessage", "click ChooseProfile/Create");
        Assert.True(play.Shows("text EnterName/name: Player 1"));
    }

    [Fact]
    public void ChooseProfileHighlightsAndChoosesARowAndDeletesOneAfterAsking()
    {
        var play = new Play().Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok", "click WelcomeMessage", "click ChooseProfile/Create",
            "click EnterName/Ok", "click WelcomeMessage", "over name_1");
        Assert.True(play.Shows("text ChooseProfile/name_0: Player") && play.Shows("lighted Anna"));
        play.Do("click name_1", "click Choose");
        Assert.True(play.Shows("text WelcomeMessage/title: Welcome, Anna") && play.Shows("player Anna, profiles 2"));
        play.Do("click WelcomeMessage", "click name_1", "click Delete", "click No", "click Delete");
        Assert.True(play.Shows("text Message/text: Delete this profile?") && play.Shows("text ChooseProfile/name_1: Player"));
        play.Do("click Yes");
        Assert.True(play.Shows("player Anna, profiles 1") && !play.Shows("text ChooseProfile/name_1: Player"));
    }

    [Fact]
    public void OptionsSetTheSoundVolumeAndTheSwitchesAndTheNextStartReadsThem()
    {
        var play = new Play().Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok", "click Options", "click SoundVolume", "click Cursor", "click Tutorial", "click Fullscreen", "click Fullscreen");
        Assert.True(play.Shows("volume music -9 dB, sound -16.5 dB") && play.Shows("options music=0.7 sound=0.5 fullscreen=True cursor=True tutorial=False"));
        play.Do("click Options/Close").Restart();
        Assert.True(s_SaveData.sfx == 0.5f && s_SaveData.cursor && !s_SaveData.tutorial && !UnityEngine.Cursor.visible);
    }

    // The refused names and profile limits; each notice closes with its Ok, or the next clicks would be blocked.
    [Fact]
    public void RefusedNamesAndProfileLimitsShowTheirNotices()
    {
        var play = new Play().Do("type \b\b\b\b\b\b", "click EnterName/Ok");
        Assert.True(play.Shows("text Message/text: Please enter a name."));
        play.Do("click Message/Ok", "click EnterName/Close", "click ChooseProfile/Close");
        Assert.True(play.Shows("text Message/text: There are no profiles. Create one first."));
        play.Do("click Message/Ok", "click ChooseProfile/Create", "click EnterName/Ok", "click WelcomeMessage", "click ChooseProfile/Create",
            "type \b\b", "click EnterName/Ok");
        Assert.True(play.Shows("text Message/text: This name is already taken."));
        play.Do("click Message/Ok", "click EnterName/Close", "click ChooseProfile/Close");
        for (int i = 1; i < 15; i++) play.Do("click WelcomeMessage", "click ChooseProfile/Create", "click EnterName/Ok");
        play.Do("click WelcomeMessage", "click ChooseProfile/Create");
        Assert.True(play.Shows("text Message/text: There can be no more than 15 profiles.") && play.Shows("player Player 14, profiles 15"));
        play.Do("click Message/Ok");
        Assert.Equal(0, s_Common.isMessageNow);
    }
}
