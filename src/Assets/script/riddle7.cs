/*
 * Works like the single-field riddle sender, but joins two input fields into one answer before
 * writing it to the database for this riddle and team. It then replaces the first field's text
 * with a random taunt.
 */
using MySql.Data.MySqlClient;
using UnityEngine;
using UnityEngine.UI;

public class Riddle7 : MonoBehaviour
{
    public PlayerData pData;
    public Button envoi;
    public InputField field;
    public InputField field2;
    public int riddleNbr;

    public string connString = "SERVER=riddles-db.example; DATABASE=zombies_island; UID=YOUR_DB_USER; PASSWORD=YOUR_DB_PASSWORD; SslMode=Required";
    MySqlConnection connection;

    void Start()
    {
        GameObject PD = GameObject.Find("PlayerData");

        if (PD)
        {
            pData = PD.GetComponent<PlayerData>();
        }

        envoi.onClick.AddListener(send);
    }

    void send()
    {
        // The fields are joined with a slash, so "a" and "b" become "a / b" and are stored as "A /
        // B" after upper-casing.
        string input = field.text + " / " + field2.text;
        InitConnexion();
        answer(input);
        int anim;
        // Range(1, 11) yields 1 to 10, so one of the ten messages always overwrites the first
        // field while the second keeps its text.
        anim = UnityEngine.Random.Range(1, 11);

        if (anim == 1)
        {
            field.text = "Mouahahaha!";
        }
        else if (anim == 2)
        {
            field.text = "t'as peut être raison!";
        }
        else if (anim == 3)
        {
            field.text = "Oui, Non, Peut être?";
        }
        else if (anim == 4)
        {
            field.text = "Regarde là bas!";
        }
        else if (anim == 5)
        {
            field.text = "Et si je te dis oui?";
        }
        else if (anim == 6)
        {
            field.text = "Pourquoi pas!";
        }
        else if (anim == 7)
        {
            field.text = "À toi de voir!";
        }
        else if (anim == 8)
        {
            field.text = "Surement";
        }
        else if (anim == 9)
        {
            field.text = "Mmmmhhh, je sais pas";
        }
        else if (anim == 10)
        {
            field.text = "T'en es sur, Hein?";
        }
    }

    void InitConnexion()
    {
        connection = new MySqlConnection(connString);
    }

    void answer(string input)
    {

        // The connection is opened and closed around a single update, using the one made in
        // InitConnexion just before.
        connection.Open();

        MySqlCommand cmd = connection.CreateCommand();

        cmd.CommandText = "UPDATE questions SET input = @input WHERE question_id = @qid AND team_id = @tid";

        cmd.Parameters.AddWithValue("@input", input.ToUpper());
        cmd.Parameters.AddWithValue("@qid", riddleNbr);
        cmd.Parameters.AddWithValue("@tid", pData.team);

        cmd.ExecuteNonQuery();
        connection.Close();
    }
}
