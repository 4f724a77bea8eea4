/*
 * Holds the amount of gold a coin grants; HeilungObjekte reads it when a Coin-tagged object
 * touches the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldCoinScript : MonoBehaviour
{
    public float AnzahlGold;
}
