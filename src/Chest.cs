/*
 * Holds a chest's item list and slot count and tracks presence in its trigger. Any collider
 * entering or leaving sets SpielerAnChest, not only the player.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chest : MonoBehaviour
{

    public List<GameObject> itemsinChest = new List<GameObject>();
    public float AnzahlSlotsinChest;
    public bool SpielerAnChest;

    void OnTriggerEnter2D(Collider2D collision)
    {
        SpielerAnChest = true;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        SpielerAnChest = false;
    }

}
