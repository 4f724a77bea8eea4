/*
 * Runs a menu for the current session. Start shows the stored dungeon level and the race sprite
 * from the saved PlayerInfo. The public methods change the level kept in PlayerPrefs, load scenes
 * by build index, or copy temporary player stats into the player's own save.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class DMMenu : MonoBehaviour
{
    public GameObject DMPLayerImageBody;
    public GameObject DMCurrentDungeonLevelText;

    private string currentGamesession;

    
    // Start is called before the first frame update
    void Start()
    {
        // currentDungeonLevel reads as 1 when never set, and the methods below never store
        // anything lower.
        this.DMCurrentDungeonLevelText.GetComponent<TextMeshProUGUI>().text = PlayerPrefs.GetInt("currentDungeonLevel",1)+"";

        currentGamesession = PlayerPrefs.GetString("currentGameSession");

        Debug.Log(currentGamesession);

        PlayerInfo pi = DataSaver.loadData<PlayerInfo>(currentGamesession,"data");

        Debug.LogError(pi.Name);



        //Race



        GameObject resRef = GameObject.FindGameObjectWithTag("ResRef");

        // Same name match as in DMGenManagerScript, here onto the menu's body image.
        for (int i = 0;i< resRef.GetComponent<ResourceReferencesScript>().RaceSprites.Count;i++)
        {
            if (resRef.GetComponent<ResourceReferencesScript>().RaceSprites[i].name == pi.Race.RaceImageString)
            {
                //zugewiesenes sprite des charackters - Model geb
                DMPLayerImageBody.GetComponent<Image>().sprite = resRef.GetComponent<ResourceReferencesScript>().RaceSprites[i];
            }
        }
    }

    public void BackToMM()
    {
        SceneManager.LoadScene(0);

    }

    public void SaveGame()
    {

        Debug.Log("Spiel wird gespeichert");

        // Reads temp/test.txt and writes it to playerStats/<Name>.txt, the file DMGenManagerScript
        // loads. Without a dungeon run to keep, the saved stats stay as they are.
        PlayerStatsInventorySystem pis = DataSaver.loadData<PlayerStatsInventorySystem>("test", "temp");


        // pi.Name is the name fertig also stored as the session key, so the stats land beside this
        // player's data save.
        PlayerInfo pi = DataSaver.loadData<PlayerInfo>(currentGamesession, "data");

        // Nothing is written when temp/test.txt is missing, since loadData then returns null.
        if (pis != null)
        {
            DataSaver.saveData(pis, pi.Name, "playerStats");
        }
    }

    //Dungeon Entry Eklice
    public void entryDungeon()
    {
        SceneManager.LoadScene(4);
    }

    //DungeonLevel 

    public void AddDungeonLevel()
    {

        int tempDLevel = PlayerPrefs.GetInt("currentDungeonLevel", 1);

        // Stored and shown at once: level 3 becomes 4. There is no upper limit.
        PlayerPrefs.SetInt("currentDungeonLevel", tempDLevel+1);

        this.DMCurrentDungeonLevelText.GetComponent<TextMeshProUGUI>().text = (tempDLevel+1) + "";

    }
    public void RemoveDungeonLevel()
    {
        int tempDLevel = PlayerPrefs.GetInt("currentDungeonLevel", 1);
        // Only goes down while above 1: 2 becomes 1, and 1 stays 1.
        if (tempDLevel > 1)
        {
            PlayerPrefs.SetInt("currentDungeonLevel", tempDLevel - 1);
            this.DMCurrentDungeonLevelText.GetComponent<TextMeshProUGUI>().text = (tempDLevel - 1) + "";
        }
    }
}
