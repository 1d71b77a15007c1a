using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class pitchButton : MonoBehaviour
{
    public Button switchPitch;

    // Start is called before the first frame update
    void Start()
    {
        switchPitch.onClick.AddListener(switchScene);
    }

   private void switchScene()
    {
        // The name must match a scene in the build settings.
        SceneManager.LoadScene("Riddles");
    }
}
