/*
 * Loads the scene whose build index is NächstesLevel when a collider tagged Spieler enters this
 * object's 2D trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class nextlevel : MonoBehaviour
{
    public int NächstesLevel;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Spieler")
        {
            Debug.Log("Nächstes Level");
            SceneManager.LoadScene(NächstesLevel);
        }

    }
}
