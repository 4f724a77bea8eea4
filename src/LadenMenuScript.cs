/*
 * Lists saved game sessions from the data folder under persistentDataPath as rows in a scroll
 * panel. One template row is cloned per file and filled with the player's name plus race and
 * class, read from that file as a PlayerInfo. Each row's button is wired to its index in
 * filesNameString. Clicking a row stores that player's name in PlayerPrefs and loads scene 3.
 */
using System.Collections.Generic;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LadenMenuScript : MonoBehaviour
{
    public GameObject GameSessionPanel;
    List<string> filesNameString = new List<string>();
    // Start is called before the first frame update
    void Start()
    {
        DirectoryInfo directory = new DirectoryInfo(Path.Combine(Application.persistentDataPath, "data"));
        // Before the first save there is no data folder, and so no rows.
        FileInfo[] fileNames = directory.Exists ? directory.GetFiles("*.*") : new FileInfo[0];

        foreach (var item in fileNames)
        {
            // Keeps only the part before the first dot, so "a.b.json" is listed as "a"; the list
            // keeps the order of fileNames, which the row indices passed to ItemClicked rely on.
            filesNameString.Add(item.Name.ToString().Split('.')[0]);
        }

        // The first child is the template row: it is cloned once per file and destroyed after the
        // loop, so it never appears as an entry of its own.
        GameObject item0 = GameSessionPanel.transform.GetChild(0).gameObject;

        for (int i = 0; i < fileNames.Length; i++)
        {
            GameObject temp = Instantiate(item0, transform);
            temp.transform.SetParent(GameSessionPanel.transform);
            temp.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = DataSaver.loadData<PlayerInfo>(filesNameString[i], "data").Name;
            temp.transform.GetChild(1).GetComponent<TextMeshProUGUI>().text = DataSaver.loadData<PlayerInfo>(filesNameString[i], "data").Race.RaceName + " " + DataSaver.loadData<PlayerInfo>(filesNameString[i], "data").Klasse.KlasseName;
            temp.GetComponent<Button>().AddEventListener(i, ItemClicked);
            // Panel height is set to 186 units per row so far, so three saves end at 558.
            GameSessionPanel.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 186* (i+1));
        }
        Destroy(item0);
        GameSessionPanel.transform.parent.transform.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 2;
    }

    void ItemClicked(int itemIndex)
    {
        Debug.Log("item " + itemIndex + " clicked");
        // The player's name from the save, not the file name, is stored as the current session
        // before scene 3 loads.
        PlayerPrefs.SetString("currentGameSession",DataSaver.loadData<PlayerInfo>(filesNameString[itemIndex], "data").Name);
        SceneManager.LoadScene(3);
    }

    public void BackToMM()
    {
        SceneManager.LoadScene(0);
    }
}
