/*
 * Sizes this trigger circle to the parent's AggressionReichweite. Any non-trigger Spieler collider
 * entering or staying in it is passed to the parent as a Collisionpassiert message.
 */
using UnityEngine;

public class BoundaryCollision : MonoBehaviour
{

    void Start()
    {
        // The radius is read once at Start, so later changes to AggressionReichweite do not resize
        // the circle.
        this.gameObject.GetComponent<CircleCollider2D>().radius = this.gameObject.transform.parent.gameObject.GetComponent<StatsVonGameObject>().AggressionReichweite;
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        // The isTrigger check ignores the player's own trigger colliders.
        if (collision.CompareTag("Spieler") && !collision.isTrigger)
        {
            transform.parent.transform.gameObject.SendMessage("Collisionpassiert", collision.gameObject);

        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Spieler") && !collision.isTrigger)
        {
            transform.parent.transform.gameObject.SendMessage("Collisionpassiert", collision.gameObject);

        }
    }
}
