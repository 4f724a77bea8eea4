/*
 * Runs when another collider enters this object's trigger and is the player's solid collider. It
 * writes the canvas InventorySystem's slots and gold into a new serializable snapshot, saves it
 * through DataSaver and then loads scene index 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DungeonExitScript : MonoBehaviour
{
    public GameObject test56;
  private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Spieler"))
        {
            // Only the player's non-trigger collider counts, so a trigger collider on the same
            // player cannot start the exit a second time.
            if(collision.isTrigger == false)
            {
                Debug.LogError("Player steht auf Exit");
                InventorySystem inventorysystem = GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>();



                PlayerStatsInventorySystem playerstatsinventorysystem = new PlayerStatsInventorySystem();

                for (int i = 0; i < inventorysystem.itemsinInventory.Count; i++)
                {
                    if(inventorysystem.itemsinInventory[i] != null)
                    {
                        // Unity adds "(Clone)" to instantiated objects, so "helmet_4(Clone)" is
                        // stored as "helmet_4".
                        string name = inventorysystem.itemsinInventory[i].name.Replace("(Clone)", "");
                        playerstatsinventorysystem.itemsinInventoryGameobject.Add(name);
                        playerstatsinventorysystem.itemsinInventory.Add(new PSISItemsInInventory());
                        playerstatsinventorysystem.itemsinInventory[i].AddItem(inventorysystem.itemsinInventory[i]);
                    }
                    else
                    {
                        playerstatsinventorysystem.itemsinInventoryGameobject.Add(null);
                        playerstatsinventorysystem.itemsinInventory.Add(new PSISItemsInInventory());
                    }

                }

                playerstatsinventorysystem.GoldCoins = inventorysystem.GoldCoinIventar;

                // The save happens before LoadScene, which replaces the current scene's objects.
                DataSaver.saveData<PlayerStatsInventorySystem>(playerstatsinventorysystem, "test", "temp");


                SceneManager.LoadScene(3);
            }
        }

        
    }

    void Start()
    {
        Debug.LogError(Resources.Load("prefabs/helmet_4", typeof(GameObject)));
    }
}
