/*
 * Handles a particle effect's collisions. Any object not tagged as the player takes the configured
 * damage and damage type through its EnemyHealth component, if it has one. After any collision,
 * including one with the player, the effect's own particle system stops.
 */
using UnityEngine;

public class MagicArrowMagenta1 : MonoBehaviour
{
    public float damage = 10;
    public SchadensartenEnum schadenart;

    public ParticleCollisionEvent[] collisionEvents;

    // Use this for initialization
    void Start()
    {
        collisionEvents = new ParticleCollisionEvent[16];
    }

    void OnParticleCollision(GameObject collision)
    {
        Debug.Log("IcePike hat etwas getroffen");

        if (!collision.CompareTag("Spieler"))
        {
            Debug.Log("IceSpike macht schaden");
            if (collision.gameObject.GetComponent<EnemyHealth>() != null)
            {
                    collision.gameObject.GetComponent<EnemyHealth>().ApplyDamage(damage, schadenart);
            }
        }

        // Stopping after the first collision limits each effect to one hit.
        this.GetComponent<ParticleSystem>().Stop();
    }
}
