/*
 * Main menu handlers that show the application version, load scene 2 for a new game or scene 1 for
 * loading, or quit the application.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour
{
    public GameObject VersionText;
    // Start is called before the first frame update
    void Start()
    {
        VersionText.GetComponent<TextMeshProUGUI>().text = "Version: " + Application.version;
    }

    public void neuesSpiel()
    {
        SceneManager.LoadScene(2);
    }

    public void LadeSpiel()
    {
        SceneManager.LoadScene(1);
    }
    public void QuitGame()
    {
        Debug.LogError("QUIT!");
        Application.Quit();
    }
}
