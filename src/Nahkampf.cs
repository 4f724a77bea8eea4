/*
 * A short-lived melee hitbox: on Start it copies its lifetime from the player's
 * Playercrontroller23 and schedules destroyGeschoss by name, and on each trigger contact it copies
 * damage and damage type from that controller, hurts an EnemyHealth target if present, and removes
 * itself.
 */
using UnityEngine;

public class Nahkampf : MonoBehaviour
{
    public float damage = 10f;
    public float ZeitReichweite = 0.2f;

    public GameObject Spieler;
    public SchadensartenEnum schadenart;

    void Start()
    {
        ZeitReichweite = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().waffenZeitReichweite;
        Invoke("destroyGeschoss", ZeitReichweite);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("collision = " + collision.name);
        damage = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().waffenStatsDamage;
        schadenart = GameObject.FindGameObjectWithTag("Spieler").GetComponent<Playercrontroller23>().waffenStatsSchadensart;

        Debug.Log("Nahkampf hat etwas getroffen");
        // Contacts with the player or with trigger colliders are ignored, so the hitbox lives on
        // until the timer fires.
        if (!collision.CompareTag("Spieler") && !collision.isTrigger)
        {
            Debug.Log("Nahkampf macht " + damage + " schaden");
            if (collision.gameObject.GetComponent<EnemyHealth>() != null)
            {
                collision.gameObject.GetComponent<EnemyHealth>().ApplyDamage(damage, schadenart);
            }
            Destroy(gameObject);
            Debug.Log("Destroy1");
        }
    }

    void destroyGeschoss()
    {
        Destroy(gameObject);
        Debug.Log("Destroy2");
    }
}
