using UnityEngine;

/// <summary>
/// A trap that hits the first monster to touch it and then vanishes; it removes itself after 60
/// seconds if nothing touches it.
/// </summary>
public class magic_Rune : MonoBehaviour
{

    public float Damage;
    public SchadensartenEnum schadensart;
    // Set by the first hit, since the rune is removed only at the end of the frame.
    private bool ausgeloest;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("kill", 60);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Monster" && !ausgeloest)
        {
            ausgeloest = true;
            collision.gameObject.GetComponent<EnemyHealth>().ApplyDamage(Damage, schadensart);
            Destroy(this.gameObject);
        }
    }

    void kill()
    {
        Destroy(this.gameObject);
    }
}
