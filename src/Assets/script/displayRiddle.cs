/*
 * Shifts a set of UI elements down to open room below a riddle button, and shifts them back. The
 * isDown flag lets each direction take effect only once in a row, so repeated pushes or pulls do
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class displayRiddle : MonoBehaviour
{
    public int i;

    // false = up / true = down
    [HideInInspector] public bool isDown = false;
    public displayRiddle otherButton;
    public RectTransform canvasRiddle;
    public RectTransform buttonRiddle;
    public RectTransform[] otherButtons;
    public float newPos = 4.0f;

    public void pushButtons()
    {
        Vector2 size = buttonRiddle.sizeDelta;

        if (!isDown)
        {
            for (int y = 0; y < otherButtons.Length; y++)
            {
                // Each shift is twice the button height plus 15. A button 30 units high moves them
                // by 75, and pullButtons adds the same amount back.
                otherButtons[y].offsetMin -= new Vector2(0, size.y * 2 + 15);
            }
            canvasRiddle.offsetMin -= new Vector2(canvasRiddle.offsetMin.x, size.y);
            
            isDown = true;
        }
    }

    public void pullButtons()
    {
        Vector2 size = buttonRiddle.sizeDelta;

        if (isDown)
        {
            for (int y = 0; y < otherButtons.Length; y++)
            {
                otherButtons[y].offsetMin += new Vector2(0, size.y * 2 + 15);
            }
            // Undoes the canvas change from pushButtons by the button height.
            canvasRiddle.offsetMin += new Vector2(canvasRiddle.offsetMin.x, size.y);

            isDown = false;
        }
    }
}
