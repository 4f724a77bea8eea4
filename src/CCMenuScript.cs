/*
 * Drives a character-creation screen. Race and class lists set in the Inspector are browsed by
 * index, and each change redraws the matching image and text fields. fertig saves the entered
 * name, race and class as a PlayerInfo under the player's name, stores that name in PlayerPrefs as
 * the current session and loads another scene. DMMenu and DMGenManagerScript read that file back
 * by the session name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class CCMenuScript : MonoBehaviour
{
    public GameObject CCMenuPlayerImage;
    public GameObject CCMenuRaceText;
    public GameObject CCMenuRaceMerkmalText;
    public GameObject CCMenuKlasseText;
    public GameObject CCMenuKlasseMerkmalText;
    
    public GameObject CCMenuPlayerNameTextInput;

    /// <summary>
    /// Index into CCRaceList. Start calls SetRace(0) and SetKlasse(0), so each list must hold at
    /// least one entry before Start runs.
    /// </summary>
    private int SelectedRace;
    private int SelectedKlasse;

   



    // Start is called before the first frame update
    void Start()
    {
        SetRace(0);
        SetKlasse(0);

    }

    /// <summary>
    /// Steps forward and wraps from the last entry back to 0. With three races, index 2 goes to 0.
    /// </summary>
    public void NextRace()
    {
        if (SelectedRace < CCRaceList.Count - 1)
        {
            SelectedRace += 1;
            SetRace(SelectedRace);
        }
        else
        {
            SelectedRace = 0;
            SetRace(SelectedRace);
        }
    }
    /// <summary>
    /// Steps back and wraps from 0 to the last index, and any value past the end also lands on the
    /// last index. With three races, 0 goes to 2.
    /// </summary>
    public void PrevRace()
    {
        if (SelectedRace <= CCRaceList.Count - 1 && SelectedRace > 0)
        {
            SelectedRace -= 1;
            SetRace(SelectedRace);
        }
        else
        {
            SelectedRace = CCRaceList.Count - 1;
            SetRace(SelectedRace);
        }
    }

    /// <summary>
    /// Same wrap-around as NextRace and PrevRace, here over CCKlasseList.
    /// </summary>
    public void NextKlasse()
    {
        if (SelectedKlasse < CCKlasseList.Count - 1)
        {
            SelectedKlasse += 1;
            SetKlasse(SelectedKlasse);
        }
        else
        {
            SelectedKlasse = 0;
            SetKlasse(SelectedKlasse);
        }
    }
    public void PrevKlasse()
    {
        if (SelectedKlasse <= CCKlasseList.Count - 1 && SelectedKlasse > 0)
        {
            SelectedKlasse -= 1;
            SetKlasse(SelectedKlasse);
        }
        else
        {
            SelectedKlasse = CCKlasseList.Count - 1;
            SetKlasse(SelectedKlasse);
        }
    }


    public void fertig()
    {
        PlayerInfo pi = new PlayerInfo();
        // The name is read from the TextMeshProUGUI on this object, and the same string becomes
        // both the file name and the session key.
        pi.Name = CCMenuPlayerNameTextInput.GetComponent<TextMeshProUGUI>().text;

        // pi.Race is the list's own CCRace object, so setting RaceImageString also writes it on
        // the list entry. The sprite's name is stored because later scenes match it against
        // ResourceReferencesScript.RaceSprites by name.
        pi.Race = CCRaceList[SelectedRace];
        pi.Race.RaceImageString = CCRaceList[SelectedRace].RaceImage.name;

        pi.Klasse = CCKlasseList[SelectedKlasse];

        // Written to data/<Name>.txt under persistentDataPath, and an existing save with the same
        // name is overwritten.
        DataSaver.saveData(pi, pi.Name, "data");

        PlayerPrefs.SetString("currentGameSession", pi.Name);

        // Loads by build index. The session key is set before this so scripts that read it in
        // Start find it.
        SceneManager.LoadScene(3);
    }

    //Race Image, Rasse Text , Rassen Merkmale

    private void SetRace(int i)
    {
        this.CCMenuPlayerImage.GetComponent<Image>().sprite = CCRaceList[i].RaceImage;
        CCMenuRaceText.GetComponent<TextMeshProUGUI>().text = CCRaceList[i].RaceName;
        CCMenuRaceMerkmalText.GetComponent<TextMeshProUGUI>().text = CCRaceList[i].RaceMerkmale;
    }

    private void SetKlasse(int i)
    {
        CCMenuKlasseText.GetComponent<TextMeshProUGUI>().text = CCKlasseList[i].KlasseName;
        CCMenuKlasseMerkmalText.GetComponent<TextMeshProUGUI>().text = CCKlasseList[i].KlasseMerkmal;
    }




    /// <summary>
    /// Filled in the Inspector, and this order is the order NextRace and PrevRace cycle through.
    /// </summary>
    public List<CCRace> CCRaceList = new List<CCRace>();
    public List<CCKlasse> CCKlasseList = new List<CCKlasse>();
   
}


[System.Serializable]
public class CCRace
{
    public string RaceName;
    public Sprite RaceImage;
    /// <summary>
    /// fertig overwrites this with RaceImage's name before saving.
    /// </summary>
    public string RaceImageString;
    [TextArea(3, 10)]
    public string RaceMerkmale;
}

[System.Serializable]
public class CCKlasse
{
    public string KlasseName;

    [TextArea(3, 10)]
    public string KlasseMerkmal;
}

/// <summary>
/// Serialized to JSON by DataSaver through JsonUtility, with Race and Klasse nested as serializable
/// classes.
/// </summary>
[System.Serializable]
public class PlayerInfo
{
    public string Name;
    public CCRace Race;
    public CCKlasse Klasse;

}
