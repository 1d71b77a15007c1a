/*
 * Loads the Pitch scene when the typed text matches a fixed string, and otherwise shows an error
 * button that hides itself when clicked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ValidPassword : MonoBehaviour
{
    public Button validBut;
    public InputField passField;
    public Button errorBut;

    void Start()
    {
        validBut.onClick.AddListener(validPass);
        errorBut.onClick.AddListener(hideError);
    }

    private void hideError()
    {
        errorBut.gameObject.SetActive(false);
    }

    private void validPass()
    {
        // The comparison is exact and case-sensitive.
        if (passField.text == "7énigmes")
        {
            SceneManager.LoadScene("Pitch");
        }
        else
        {
            errorBut.gameObject.SetActive(true);
        }
    }
}
