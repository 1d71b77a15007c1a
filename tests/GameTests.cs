/*
 * Drives the scenes as a player would, through Program.Do lines, against the MariaDB database that
 * Program.connString names, and checks both what is shown and what rows are stored. The
 * constructor wipes the engine's objects and the tables before each test, and Play loads a scene
 * and then feeds it lines. Because each click that changes scene loads the next one before the
 * following line is read, a single Play call can walk through several scenes.
 */
using System.Linq;
using MySql.Data.MySqlClient;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: every test is in this one class, so they run one after another.
public class GameTests
{
    /// <summary>
    /// A sent riddle's field must afterwards hold one of these lines.
    /// </summary>
    static readonly string[] taunts = { "Mouahahaha!", "t'as peut être raison!", "Oui, Non, Peut être?", "Regarde là bas!", "Et si je te dis oui?",
        "Pourquoi pas!", "À toi de voir!", "Surement", "Mmmmhhh, je sais pas", "T'en es sur, Hein?" };

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts with no objects, including
    /// kept ones like PlayerData, and with no players and no answers stored.
    /// </summary>
    public GameTests()
    {
        GameObject.all.Clear();
        Program.RegisterScenes();
        Query("DELETE FROM players; UPDATE questions SET input = NULL");
    }

    /// <summary>
    /// ExecuteScalar gives the first column of the first row, or null when there are no rows, which
    /// the refused sign-in test relies on.
    /// </summary>
    static object Query(string sql)
    {
        using var connection = new MySqlConnection(Program.connString);
        connection.Open();
        return new MySqlCommand(sql, connection).ExecuteScalar();
    }

    static void Play(string scene, params string[] lines)
    {
        SceneManager.LoadScene(scene);
        foreach (var line in lines)
            Program.Do(line);
    }

    /// <summary>
    /// Find returns null unless an active object has the name, and the bool conversion turns that
    /// into false.
    /// </summary>
    static bool Shown(string name) => GameObject.Find(name);

    static string Text(string name) => GameObject.Find(name).GetComponent<InputField>().text;

    [Fact]
    public void SplashEndsOnTheSignInForm()
    {
        Play("Player");
        Assert.True(Shown("userField") && Shown("teamField") && Shown("validBut"));
        Assert.False(Shown("loadScreen"));
        var logos = GameObject.all.Select(o => o.GetComponent<RawImage>()).Where(i => i);
        // Both logos must have faded to alpha 0, since the fade completes at once and the Start
        // coroutine runs to its end.
        Assert.Equal(new float[] { 0, 0 }, logos.Select(i => i.canvasRenderer.GetAlpha()));
    }

    /// <summary>
    /// The teams bracket the accepted range: 0 and 16 are refused, while 15 and 4 pass in the other
    /// tests.
    /// </summary>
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
        Assert.Null(Query("SELECT name FROM players"));
    }

    [Fact]
    public void SignInKeepsThePlayerAndOpensThePassword()
    {
        Play("Player", "userField=Ann", "teamField=15", "validBut");
        Assert.Equal("Password", SceneManager.activeScene);
        var data = GameObject.Find("PlayerData").GetComponent<PlayerData>();
        Assert.Equal(("Ann", 15), (data.playerName, data.team));
        Assert.Equal(15, Query("SELECT team FROM players WHERE name = 'Ann'"));
    }

    [Fact]
    public void PasswordGateShowsTheErrorOnAWrongWordAndOpensThePitch()
    {
        Play("Password", "passField=7enigmes", "validBut");
        Assert.True(Shown("errorBut"));
        Program.Do("errorBut");
        Assert.False(Shown("errorBut"));
        // Loading Password again rebuilds the scene's objects, so the second attempt starts from a
        // fresh form.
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
        // Position n is zero-based, so only riddle6 and riddle7 drop by 135 while the panel is
        // open; a second click puts them back.
        Assert.Equal(before.Select((y, n) => n > 4 ? y - 135 : y), Heights());
        Program.Do("riddle5");
        Assert.False(Shown("field5"));
        Assert.Equal(before, Heights());
    }

    [Fact]
    public void SendingAnAnswerRecordsItForThePlayersTeamAndTaunts()
    {
        Play("Player", "userField=Ann", "teamField=4", "validBut", "passField=7énigmes", "validBut", "switchPitch",
            "riddle2", "field2=the boat", "envoi2", "riddle7", "field7=a zombie", "field7b=the boat", "envoi7");
        Assert.Contains(Text("field2"), taunts);
        Assert.Contains(Text("field7"), taunts);
        // The answer is stored in upper case under the team typed at sign-in.
        Assert.Equal("THE BOAT", Query("SELECT input FROM questions WHERE question_id = 2 AND team_id = 4"));
        // Riddle7 stores both of its fields, joined with " / ".
        Assert.Equal("A ZOMBIE / THE BOAT", Query("SELECT input FROM questions WHERE question_id = 7 AND team_id = 4"));
        // COUNT(*) comes back as a long, hence 2L: only the two answers sent are stored.
        Assert.Equal(2L, Query("SELECT COUNT(*) FROM questions WHERE input IS NOT NULL"));
    }
}
