/*
 * Cycles through a set of objects. Each NextCamera call leaves only one of them active and shows
 * its name in a UI text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraSwitch : MonoBehaviour
{
    public GameObject[] objects;
    public Text text;

    int m_CurrentActiveObject;

    /// <summary>
    /// Before any switch this shows index 0, whatever active state the scene gave each object.
    /// </summary>
    void OnEnable()
    {
        text.text = objects[m_CurrentActiveObject].name;
    }

    public void NextCamera()
    {
        // Wraps to 0 after the last index, so three objects go 0, 1, 2, 0.
        int nextactiveObject = m_CurrentActiveObject + 1 >= objects.Length ? 0 : m_CurrentActiveObject + 1;

        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == nextactiveObject);
        }
        m_CurrentActiveObject = nextactiveObject;

        text.text = objects[m_CurrentActiveObject].name;
    }
}
