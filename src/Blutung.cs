/*
 * Deals blood damage to its own object on a repeating timer, hitting an EnemyHealth if one is
 * present and otherwise a HealthController, and removes itself once Dauer has been counted down to
 * zero or below.
 */
using UnityEngine;

public class Blutung : MonoBehaviour
{
    public StatusEffecteEnum StatusEffekt = StatusEffecteEnum.Blutung;
    public float Wiederholungsrate = 1;
    public float Dauer;
    public float Schaden;
    public SchadensartenEnum SchadensArt = SchadensartenEnum.Blut;

    // Start is called before the first frame update   
    void Start()
    {
        // The first tick is scheduled with no delay, then one every Wiederholungsrate seconds;
        // Dauer and Schaden are read on each tick, so values set through Init beforehand are the
        // ones used.
        InvokeRepeating("customUpdate", 0, Wiederholungsrate);
    }

    void customUpdate()
    {
        if (this.gameObject != null)
        {
            if (this.gameObject.GetComponent<EnemyHealth>() != null)
            {
                this.gameObject.GetComponent<EnemyHealth>().ApplyDamage(Schaden, SchadensArt);
            }
            else if (this.gameObject.GetComponent<HealthController>() != null)
            {
                this.gameObject.GetComponent<HealthController>().ApplyDamage(Schaden, SchadensArt);
            }
        }
        // Dauer drops by one per tick whatever the rate: Dauer 3 gives three hits (3→2, 2→1, 1→0)
        // before the component destroys itself, and Dauer 0 still gives one hit.
        Dauer--;
        if (Dauer <= 0)
        {
            CancelInvoke("customUpdate");
            Destroy(this);


        }
    }

    public void Init(float dauer, float schaden)
    {
        Dauer = dauer;
        Schaden = schaden;
    }
}
