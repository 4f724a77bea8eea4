/*
 * Drives the in-game HUD. It turns hand and slot labels red while their keys are held, toggles a
 * pause state with Escape, and lets other code reorder the slot panels. Pausing freezes time and
 * shows the pause panel and inventory views; unpausing hides them again. Both also ask the
 * InventorySystem on the canvas-tagged object to refresh its item info. Start captures the label
 * colour and hides the panels before any key is handled.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Manager : MonoBehaviour
{
    public GameObject UiHandLinks;
    public GameObject UiHandRechts;
    public GameObject UiSlot1;
    public GameObject UiSlot2;
    public GameObject UiSlot3;

    public GameObject PanelGamePaused;
    /// <summary>
    /// This is the colour of the left-hand label at start. Releasing any highlighted key restores
    /// this one colour on every label.
    /// </summary>
    Color ColoratStart;

    public GameObject InventarArmor;
    public GameObject BackbagInventory;
    public Image ArmorInventar;


    private bool isGamePaused=false;



    public Texture2D cursorTexture;
    public CursorMode cursorMode = CursorMode.Auto;
    public Vector2 hotSpot = UnityEngine.Vector2.zero;

    public GameObject LeftSlots;
    public GameObject RightSlots;
    public GameObject BagbackSlots;


    void Start()
    {
        ColoratStart = UiHandLinks.GetComponent<Text>().color;

        PanelGamePaused.gameObject.SetActive(false);
        ArmorInventar.gameObject.SetActive(false);
        BackbagInventory.gameObject.SetActive(false);

        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
    }



    /// <summary>
    /// Logs the left and right slot panels' positions among their siblings.
    /// </summary>
    public void showSiblingIndex()
    {
        Debug.LogWarning(LeftSlots.transform.GetSiblingIndex()+" "+ RightSlots.transform.GetSiblingIndex());
    }

    /// <summary>
    /// A higher sibling index is drawn later in the UI, so the panel ends up on top of siblings
    /// with lower indices.
    /// </summary>
    public void setSiblingIndexLeftSlots(int x)
    {

        LeftSlots.transform.SetSiblingIndex(x);
    }

    public void setSiblingIndexRightSlots(int x)
    {
        RightSlots.transform.SetSiblingIndex(x);
    }
    public void setSiblingIndexBagbackSlots(int x)
    {
        BagbackSlots.transform.SetSiblingIndex(x);
    }
    void Update()
    {
        if (Input.GetKeyDown("h"))
        {
            UiHandLinks.GetComponent<Text>().color = Color.red;
        }
        if (Input.GetKeyDown("j"))
        {
            UiHandRechts.GetComponentInChildren <Text>().color = Color.red;
        }
        if (Input.GetKeyDown("k"))
        {
            UiSlot1.GetComponentInChildren<Text>().color = Color.red;
        }
        if (Input.GetKeyDown("q"))
        {
            UiSlot2.GetComponentInChildren<Text>().color = Color.red;
        }
        if (Input.GetKeyDown("e"))
        {
            UiSlot3.GetComponentInChildren<Text>().color = Color.red;
        }

        if (Input.GetKeyUp("h"))
        {
            UiHandLinks.GetComponent<Text>().color =ColoratStart;
        }
        if (Input.GetKeyUp("j"))
        {
            UiHandRechts.GetComponentInChildren<Text>().color = ColoratStart;
        }
        if (Input.GetKeyUp("k"))
        {
            UiSlot1.GetComponentInChildren<Text>().color = ColoratStart;
        }
        if (Input.GetKeyUp("q"))
        {
            UiSlot2.GetComponentInChildren<Text>().color = ColoratStart;
        }
        if (Input.GetKeyUp("e"))
        {
            UiSlot3.GetComponentInChildren<Text>().color = ColoratStart;
        }

        // Update still runs while Time.timeScale is 0, so Escape can also end the pause.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isGamePaused)
            {
                pauseGame();
            }
            else
            {
                unpauseGame();
            }
        }

    }

    public void pauseGame()
    {
        Debug.Log("Das Spiel wurde pausiert");

        isGamePaused = true;
        // Only time-scaled systems stop here; Update and UI input keep running.
        Time.timeScale = 0f; //freeze game

        PanelGamePaused.gameObject.SetActive(true);

        InventarArmor.SetActive(true);
        ArmorInventar.gameObject.SetActive(true);
        BackbagInventory.gameObject.SetActive(true);
        // Looks the canvas up by tag on each call, so an object tagged canvas with an
        // InventorySystem must exist.
        GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().InfoItemUpdate();
    }
    public void unpauseGame()
    {
        isGamePaused = false;
        PanelGamePaused.gameObject.SetActive(false);

        InventarArmor.SetActive(false);
        Time.timeScale = 1f; // Verändere den Zeitfaktor wieder
        ArmorInventar.gameObject.SetActive(false);
        BackbagInventory.gameObject.SetActive(false);
        GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().InfoItemUpdate();
    }
}
