/*
 * Reloads the scene named test when an object tagged Spieler enters this trigger.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Neustart : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Spieler")
        {
            Debug.Log("Spieler tot");
            SceneManager.LoadScene("test");
        }
    }
}
