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
        var play = new Play(null, Path.Combine(root, "Data"), "--external-sound");
        Assert.True(play.Shows("text MM_GUI/Play: Go") && play.Shows("text EnterName/title: Enter your name"));
        Assert.True(play.Shows("music Menu"));
        Assert.Null(s_Audio.instance.music_tracks.music_map);
        Assert.Contains(EngineHost.Messages, m => m.StartsWith("Couldn't open file ") && m.EndsWith("/Music/Map.ogg"));
    }

    [Fact]
    public void Benchmark03SpawnsItsTextObjects()
    {
        var play = new Play(null, null, "--benchmark");
        var texts = EngineHost.AllObjects.Select(o => o.GetComponent<TMPro.TextMeshPro>()).Where(t => t != null).ToList();
        Assert.Equal(12, texts.Count);
        Assert.All(texts, t => Assert.True(t.text == "@" && t.fontSize == 96 && t.color.r == 1f && t.color.g == 1f && t.color.b == 0f
            && t.alignment == TMPro.TextAlignmentOptions.Center));
    }
}
