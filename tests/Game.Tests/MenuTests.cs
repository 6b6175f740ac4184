/*
 * Walks the main menu's profile, options and message windows through Play, checking the screen
 * lines, the saved files and the static state that the menu windows keep. Profiles are made by
 * typing a name or by accepting the numbered default, and each notice must be closed with its Ok
 * before the windows behind it take clicks again.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Jobs 4 to 6: profiles, options and the message windows, from the main menu.
public class MenuTests
{
    [Fact]
    public void EnterNameCreatesTheProfileUnderTheTypedNameOrANumberedDefault()
    {
        // Return confirms the name as the Ok button does, and creates p0.sav in the app data
        // folder.
        var play = new Play().Do("type \b\b\b\b\b\bAnna", "key Return");
        Assert.True(play.Shows("text WelcomeMessage/title: Welcome, Anna") && play.Shows("player Anna, profiles 1"));
        Assert.True(File.Exists(Path.Combine(s_SaveData.GetCrossPlatformAppDataPath(), "p0.sav")));
        // Ok with the untouched default creates a profile named "Player", so the next Create
        // proposes "Player 1".
        play.Do("click WelcomeMessage", "click ChooseProfile/Create", "click EnterName/Ok", "click WelcomeMessage", "click ChooseProfile/Create");
        Assert.True(play.Shows("text EnterName/name: Player 1"));
    }

    [Fact]
    public void ChooseProfileHighlightsAndChoosesARowAndDeletesOneAfterAsking()
    {
        var play = new Play().Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok");
        (s_Text.ChoosePlayer_Choose_button.offSet, s_Text.ChoosePlayer_Title.offSet) = (new Vector2(0f, 0.5f), new Vector2(0f, 0.5f));
        // The newest profile takes row 0, so hovering name_1 lights Anna.
        play.Do("click WelcomeMessage", "click ChooseProfile/Create", "click EnterName/Ok", "click WelcomeMessage", "over name_1");
        Assert.True(play.Shows("text ChooseProfile/name_0: Player") && play.Shows("lighted Anna"));
        play.Do("click name_1", "click Choose");
        Assert.True(play.Shows("text WelcomeMessage/title: Welcome, Anna") && play.Shows("player Anna, profiles 2"));
        // The first Delete answered No leaves the row in place, and the second Delete asks again.
        play.Do("click WelcomeMessage", "click name_1", "click Delete", "click No", "click Delete");
        Assert.True(play.Shows("text Message/text: Delete this profile?") && play.Shows("text ChooseProfile/name_1: Player"));
        // The Choose caption and the title keep their offsets however often the button is greyed out
        // and back and the window opens.
        Assert.Equal(new Vector3(0f, 0.5f, 0f), s_MM_GUI.instance.chooseProfile.sBtn_choose.textObject.transform.localPosition);
        // The title offset of 0.5 ends up at local y 5, not 0.5.
        Assert.Equal(new Vector3(0f, 5f, 0f), s_MM_GUI.instance.chooseProfile.titleObj.transform.localPosition);
        play.Do("click Yes");
        Assert.True(play.Shows("player Anna, profiles 1") && !play.Shows("text ChooseProfile/name_1: Player"));
    }

    // A trackbar takes the point clicked along it; a checkbox takes a second click once its click is over.
    [Fact]
    public void OptionsSetTheVolumesAndTheSwitchesAndTheNextStartAppliesThem()
    {
        // MusicVolume is clicked at 0.25 of its length, and SoundVolume with no point lands at
        // 0.5. Fullscreen is switched off and the game cursor on.
        var play = new Play().Do("type \b\b\b\b\b\bAnna", "click EnterName/Ok", "click Options", "click MusicVolume 0.25", "click SoundVolume",
            "click Fullscreen", "click Cursor", "click Tutorial", "click Tutorial");
        Assert.True(play.Shows("volume music -29.6 dB, sound -16.5 dB") && play.Shows("screen 1536x864 window, game cursor"));
        Assert.True(play.Shows("options music=0.25 sound=0.5 fullscreen=False cursor=True tutorial=True"));
        // Tutorial is switched off here, then Restart reads the saved options, which must match
        // the volumes and screen shown before.
        var next = play.Do("click Tutorial", "click Options/Close").Restart();
        Assert.True(next.Shows("volume music -29.6 dB, sound -16.5 dB") && next.Shows("screen 1536x864 window, game cursor") && !s_SaveData.tutorial);
    }

    // The refused names and profile limits; each notice closes with its Ok, or the next clicks would be blocked.
    [Fact]
    public void RefusedNamesAndProfileLimitsShowTheirNotices()
    {
        // Six backspaces leave the name empty, which is refused.
        var play = new Play().Do("type \b\b\b\b\b\b", "click EnterName/Ok");
        Assert.True(play.Shows("text Message/text: Please enter a name."));
        // Closing the profile chooser with no profile raises the no-profiles notice.
        play.Do("click Message/Ok", "click EnterName/Close", "click ChooseProfile/Close");
        Assert.True(play.Shows("text Message/text: There are no profiles. Create one first."));
        // The first Ok creates "Player". The second Create proposes "Player 1", and two backspaces
        // turn it back into the taken "Player".
        play.Do("click Message/Ok", "click ChooseProfile/Create", "click EnterName/Ok", "click WelcomeMessage", "click ChooseProfile/Create",
            "type \b\b", "click EnterName/Ok");
        Assert.True(play.Shows("text Message/text: This name is already taken."));
        play.Do("click Message/Ok", "click EnterName/Close", "click ChooseProfile/Close");
        // Fourteen more defaults, "Player 1" to "Player 14", bring the count to 15, so the next
        // Create is refused.
        for (int i = 1; i < 15; i++) play.Do("click WelcomeMessage", "click ChooseProfile/Create", "click EnterName/Ok");
        play.Do("click WelcomeMessage", "click ChooseProfile/Create");
        Assert.True(play.Shows("text Message/text: There can be no more than 15 profiles.") && play.Shows("player Player 14, profiles 15"));
        play.Do("click Message/Ok");
        // The Ok clears the message state, so later clicks are not blocked.
        Assert.Equal(0, s_Common.isMessageNow);
    }
}
