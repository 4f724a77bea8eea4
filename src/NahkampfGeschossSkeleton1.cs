/*
 * A monster's melee hitbox that lives for ZeitReichweite seconds unless it first touches a
 * non-trigger collider on the Gegner object. On that hit it damages the target's HealthController,
 * or, while the object tagged Spieler is blocking, lowers the main-hand weapon's durability
 * instead, then may push the target and removes itself. The blocking state is always read from the
 * object tagged Spieler, not from the hit target.
 */
using UnityEngine;

public class NahkampfGeschossSkeleton1 : MonoBehaviour
{
    public float damage = 10f;
    public float RückstossStärke = 2f;
    public float ZeitReichweite = 0.06f;

    public GameObject Summoner;
    public SchadensartenEnum schadenart;

    public GameObject Gegner;

    public Rigidbody2D rb2DVonCollision;

    public bool istRückstossAktiviert;
    public Vector3 RückstossRichtung;

    public bool kommtDasGeschossVonLinks;
    void Start()
    {
        Invoke("destroyGeschoss", ZeitReichweite);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("collision = " + collision.name);

        Debug.Log("Nahkampf von M hat etwas getroffen");
        if (collision.gameObject == Gegner && !collision.isTrigger)
        {
            Debug.Log("Nahkampf von " + Summoner.name + " macht " + damage + " schaden");
            if (collision.gameObject.GetComponent<HealthController>() != null)
            {
                if (!GameObject.FindGameObjectWithTag("Spieler").gameObject.GetComponent<Playercrontroller23>().isBlocking)
                {
                    collision.gameObject.GetComponent<HealthController>().ApplyDamage(damage, schadenart);
                }
                else
                {
                    // Durability drops by the full damage value that would have been dealt.
                    GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().HaltbarkeitVerringernFürWaffeHaupthand(damage);
                }
            }


            // Knockback needs it switched on, a nonzero strength, a Rigidbody2D and a
            // Playercrontroller23 on the target, and the player not blocking.
            if (istRückstossAktiviert && RückstossStärke != 0 && collision.gameObject.GetComponent<Rigidbody2D>() != null && collision.gameObject.GetComponent<Playercrontroller23>() != null && !GameObject.FindGameObjectWithTag("Spieler").gameObject.GetComponent<Playercrontroller23>().isBlocking)
            {
                // Knockback pushes only a target that is not the player, or a player who is
                // grounded.
                if (collision.gameObject != GameObject.FindGameObjectWithTag("Spieler").gameObject || GameObject.FindGameObjectWithTag("Spieler").gameObject.GetComponent<Playercrontroller23>().isGrounded)
                {

                    Debug.Log("macht Rückstoss");

                    // Only z and x are overwritten, so y keeps its set value; with
                    // kommtDasGeschossVonLinks true, strength 2 and y 0 the impulse is (-6, 0, 0).
                    RückstossRichtung.z = 0;

                    if (kommtDasGeschossVonLinks == false)
                    {
                        RückstossRichtung.x = 3;
                    }
                    else
                    {
                        RückstossRichtung.x = -3;
                    }

                    Debug.Log("RückstossRichtung " + RückstossRichtung);
                    collision.gameObject.GetComponent<Rigidbody2D>().AddForce(RückstossRichtung * RückstossStärke, ForceMode2D.Impulse);
                }
            }
            // Reached on any hit on Gegner, even when neither damage nor knockback was applied.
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
