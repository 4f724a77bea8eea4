/*
 * Damages Spieler-tagged colliders through their HealthController, once on entry and then at most
 * once per ZeitWiederholperiode seconds while they stay.
 */
using UnityEngine;

public class CollisionDamage : MonoBehaviour
{
    public float damage = 10f;
    public SchadensartenEnum Schadensart;
    public float ZeitWiederholperiode = 1f;
    private bool makeDamageAble = true;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Spieler"))
        {
            // Entry damage neither checks nor sets makeDamageAble, so it comes on top of the
            // periodic stay damage.
            collision.gameObject.GetComponent<HealthController>().ApplyDamage(damage, Schadensart);
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {

        if (collision.CompareTag("Spieler") && makeDamageAble == true)
        {
            collision.gameObject.GetComponent<HealthController>().ApplyDamage(damage, Schadensart);
            // One flag serves every collider, so a hit on one player blocks stay damage to any
            // other until the timer resets it.
            makeDamageAble = false;
            Invoke("doFalsemakeDamageAble", ZeitWiederholperiode);
        }
    }
    void doFalsemakeDamageAble()
    {
        makeDamageAble = true;
    }
}
