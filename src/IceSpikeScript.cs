/*
 * A particle effect whose particle collisions damage any non-player object that has EnemyHealth.
 */
using UnityEngine;

public class IceSpikeScript : MonoBehaviour
{
    public float damage = 10f;
    public SchadensartenEnum schadenart;
    public ParticleCollisionEvent[] collisionEvents;

    void Start()
    {
        collisionEvents = new ParticleCollisionEvent[16];
    }

    void OnParticleCollision(GameObject collision)
    {
        Debug.Log("IcePike hat etwas getroffen");
        // Unlike Fireball, this does not filter out trigger colliders, and the effect is never
        // destroyed on a hit.
        if (!collision.CompareTag("Spieler"))
        {
            Debug.Log("IceSpike macht schaden");
            if (collision.gameObject.GetComponent<EnemyHealth>() != null)
            {
                collision.gameObject.GetComponent<EnemyHealth>().ApplyDamage(damage, schadenart);
            }
        }

    }
}
