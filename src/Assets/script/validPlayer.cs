using MySql.Data.MySqlClient;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Button validBut;
    public InputField userField;
    public InputField teamField;
    public Button errorBut;
    public PlayerData player;

    public string connString = "SERVER=203.0.113.10; DATABASE=zombies_island; UID=YOUR_DB_USER; PASSWORD=YOUR_DB_PASSWORD; SslMode=Required";
    MySqlConnection connection;

    public GameObject inputs;
    public GameObject loadScreen;
    public RawImage GameLogo;
    public RawImage HGLogo;

    /// <summary>
    /// Logos start invisible, fade in over 1.5 s, then fade out over 2.5 s. The inputs appear after
    /// 5 s.
    /// </summary>
    IEnumerator Start()
    {
        validBut.onClick.AddListener(validPlayer);
        errorBut.onClick.AddListener(hideError);
        // Keeps PlayerData alive so later scenes can read the name and team.
        DontDestroyOnLoad(player);
        GameLogo.canvasRenderer.SetAlpha(0);
        HGLogo.canvasRenderer.SetAlpha(0);
        FadeIn();
        yield return new WaitForSeconds(2.5f);
        FadeOut();
        // Waits until FadeOut has fully finished before the screens are swapped.
        yield return new WaitForSeconds(2.5f);
        inputs.SetActive(true);
        loadScreen.SetActive(false);
    }

    private void FadeIn()
    {
        HGLogo.CrossFadeAlpha(1, 1.5f, false);
        GameLogo.CrossFadeAlpha(1, 1.5f, false);
    }

    private void FadeOut()
    {
        HGLogo.CrossFadeAlpha(0, 2.5f, false);
        GameLogo.CrossFadeAlpha(0, 2.5f, false);
    }


    private void hideError()
    {
        errorBut.gameObject.SetActive(false);
    }

    private void passingNextScene()
    {
        player.playerName = userField.text;
        // Parse cannot fail here, because validPlayer has already checked this text.
        player.team = int.Parse(teamField.text);
        SceneManager.LoadScene("Password");
    }

    private void validPlayer()
    {
        int teamNbr;
        // Accepts only a non-empty name and a team from 1 to 15, so "0" and "16" show the error.
        if (userField.text.Length != 0 && teamField.text.Length != 0 && int.TryParse(teamField.text, out teamNbr) && teamNbr > 0 && teamNbr < 16)
        {
            InitConnexion();
            // The insert runs before the scene change. If it throws, the player stays on this
            // screen.
            newUser(userField.text, teamNbr);
            passingNextScene();
        }
        else
        {
            errorBut.gameObject.SetActive(true);
        }
    }

    private void InitConnexion()
    {
        connection = new MySqlConnection(connString);
    }

    private void newUser(string user, int team)
    {
        connection.Open();

        MySqlCommand cmd = connection.CreateCommand();

        cmd.CommandText = "INSERT INTO players (id, name, team) VALUES (NULL, @name, @team)";

        cmd.Parameters.AddWithValue("@name", user);
        cmd.Parameters.AddWithValue("@team", team);

        cmd.ExecuteNonQuery();
        connection.Close();
    }
}
