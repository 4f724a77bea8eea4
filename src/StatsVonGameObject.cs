using UnityEngine;

/// <summary>
/// Shared values read and written by the status effects: STE_Betaeupt and STE_Festgehalten set
/// Speed to 0 for a while, then give back the amount they took.
/// </summary>
public class StatsVonGameObject : MonoBehaviour
{
    public float Schaden;
    public SchadensartenEnum Schadensart;
    public float Health = 100;
    public float AttackZeitReichweite = 0.06f;
    public float Speed = 3;
    public float Attackspeed = 0.5f;
    public float AggressionReichweite = 20;

    public float startHealth = 100;
    public float maxHealth = 100;

    public bool isLookingRight = false;

    public bool isGrounded = false;
    public float Mana;
    public float periodOfHealthReg;
    public float healthReg;

    public bool isBetaeupt;
    public bool isVerwirrt;
}
