using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: every test is in this one class, so they run one after another.
public class GameTests
{
    static readonly string[] taunts = { "Mouahahaha!", "t'as peut être raison!", "Oui, Non, Peut être?", "Regarde là bas!", "Et si je te dis oui?",
        "Pourquoi pas!", "À toi de voir!", "Surement", "Mmmmhhh, je sais pas", "T'en es sur, Hein?" };

    public GameTests()
    {
        GameObject.all.Clear();
        Program.RegisterScenes();
    }

    static void Play(string scene, params string[] lines)
    {
        SceneManager.LoadScene(scene);
        foreach (var line in lines)
            Program.Do(line);
    }

    static bool Shown(string name) => GameObject.Find(name);

    static string Text(string name) => GameObject.Find(name).GetComponent<InputField>().text;

    [Fact]
    public void SplashEndsOnTheSignInForm()
    {
        Play("Player");
        Assert.True(Shown("userField") && Shown("teamField") && Shown("validBut"));
        Assert.False(Shown("loadScreen"));
        var logos = GameObject.all.Select(o => o.GetComponent<RawImage>()).Where(i => i);
        Assert.Equal(new float[] { 0, 0 }, logos.Select(i => i.canvasRenderer.GetAlpha()));
    }

    [Theory]
    [InlineData("", "3")]
    [InlineData("Ann", "0")]
    [InlineData("Ann", "16")]
    [InlineData("Ann", "three")]
    public void SignInRefusesAMissingNameOrABadTeam(string name, string team)
    {
        Play("Player", "userField=" + name, "teamField=" + team, "validBut");
        Assert.Equal("Player", SceneManager.activeScene);
        Assert.True(Shown("errorBut"));
        Program.Do("errorBut");
        Assert.False(Shown("errorBut"));
    }

    [Fact]
    public void SignInKeepsThePlayerAndOpensThePassword()
    {
        Play("Player", "userField=Ann", "teamField=15", "validBut");
        Assert.Equal("Password", SceneManager.activeScene);
        var data = GameObject.Find("PlayerData").GetComponent<PlayerData>();
        Assert.Equal(("Ann", 15), (data.playerName, data.team));
    }

    [Fact]
    public void PasswordGateShowsTheErrorOnAWrongWordAndOpensThePitch()
    {
        Play("Password", "passField=7enigmes", "validBut");
        Assert.True(Shown("errorBut"));
        Program.Do("errorBut");
        Assert.False(Shown("errorBut"));
        Play("Password", "passField=7énigmes", "validBut");
        Assert.Equal("Pitch", SceneManager.activeScene);
    }

    [Fact]
    public void PitchButtonOpensTheRiddles()
    {
        Play("Pitch", "switchPitch");
        Assert.Equal("Riddles", SceneManager.activeScene);
    }

    [Fact]
    public void RiddleButtonOpensItsPanelAndMovesTheButtonsBelow()
    {
        Play("Riddles");
        float[] Heights() => Enumerable.Range(1, 7).Select(n => GameObject.Find("riddle" + n).GetComponent<RectTransform>().offsetMin.y).ToArray();
        var before = Heights();
        Program.Do("riddle5");
        Assert.True(Shown("field5") && Shown("envoi5"));
        Assert.Equal(before.Select((y, n) => n > 4 ? y - 135 : y), Heights());
        Program.Do("riddle5");
        Assert.False(Shown("field5"));
        Assert.Equal(before, Heights());
    }

    [Fact]
    public void SendingAnAnswerTauntsThePlayer()
    {
        Play("Player", "userField=Ann", "teamField=4", "validBut", "passField=7énigmes", "validBut", "switchPitch",
            "riddle2", "field2=the boat", "envoi2", "riddle7", "field7=a zombie", "envoi7");
        Assert.Contains(Text("field2"), taunts);
        Assert.Contains(Text("field7"), taunts);
    }
}
