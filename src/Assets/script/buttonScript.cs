/*
 * Toggles a panel from a button click; when a displayRiddle sits on the same object, it moves the
 * other buttons down before showing the panel and back up before hiding it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAction : MonoBehaviour
{
    public GameObject display;
    public Button button;

    displayRiddle displayR;

    void Start()
    {
        displayR = gameObject.GetComponent<displayRiddle>();

        button.onClick.AddListener(pushPull);
    }

    void pushPull()
    {
        if (display.activeSelf)
        {
            if (displayR)
            {
                displayR.pullButtons();
            }

            display.SetActive(false);
        }
        else
        {
            if (displayR)
            {
                displayR.pushButtons();
            }

            display.SetActive(true);
        }
    }
}
