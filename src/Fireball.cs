/*
 * A projectile that damages the first solid, non-player collider it enters, if that object has
 * EnemyHealth, and then destroys itself.
 */
using UnityEngine;

public class Fireball : MonoBehaviour
{
     public  float damage = 10f;
    public SchadensartenEnum schadenart;


    void Start()
    {
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Fireball hat etwas getroffen");
        // Trigger colliders and the player pass through. Any other solid collider ends the flight,
        // even one without EnemyHealth.
        if (!collision.CompareTag("Spieler") && !collision.isTrigger) {
        Debug.Log("Fireball macht schaden");
            if (collision.gameObject.GetComponent<EnemyHealth>() != null)
            {
                collision.gameObject.GetComponent<EnemyHealth>().ApplyDamage(damage, schadenart);
            }
            Destroy(gameObject);
        }
        // Boundary colliders remove the fireball even when they are triggers.
        if (collision.CompareTag("Boundary"))
        {
            Destroy(gameObject);
        }
    }
}
