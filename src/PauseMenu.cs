using UnityEngine;

/// <summary>
/// The pause menu that SceneAndURLLoader finds among its children.
/// </summary>
public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Turns the menu off: game time runs again and the menu's object is hidden.
    /// </summary>
    public void MenuOff()
    {
        Time.timeScale = 1f;
        gameObject.SetActive(false);
    }
}
