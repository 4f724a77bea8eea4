/*
 * Deals fire damage to its own object on a repeating timer, hitting an EnemyHealth if one is
 * present and otherwise a HealthController, and removes itself once Dauer has been counted down to
 * zero or below.
 */
using UnityEngine;

public class STE_Brennt : MonoBehaviour
{
    public StatusEffecteEnum StatusEffekt = StatusEffecteEnum.Brennt;
    public float Wiederholungsrate = 1;
    public float Dauer;
    public float Schaden;
    public SchadensartenEnum SchadensArt = SchadensartenEnum.Feuer;

    // Start is called before the first frame update
    void Start()
    {
        // The first tick is scheduled with no delay, then one every Wiederholungsrate seconds;
        // Dauer and Schaden are read on each tick, so values set through Init beforehand are used.
        InvokeRepeating("customUpdate", 0, Wiederholungsrate);
    }

    void customUpdate()
    {
        if (this.gameObject != null) {
            if (this.gameObject.GetComponent<EnemyHealth>() != null)
            {
                this.gameObject.GetComponent<EnemyHealth>().ApplyDamage(Schaden, SchadensArt);
            }
            else if (this.gameObject.GetComponent<HealthController>() != null)
            {
                this.gameObject.GetComponent<HealthController>().ApplyDamage(Schaden, SchadensArt);
            }
        }
        // One unit of Dauer is used per tick: Dauer 4 gives four hits of Schaden before the
        // component destroys itself, and Dauer 0 still gives one hit.
        Dauer--;
        if (Dauer <= 0)
        {
            CancelInvoke("customUpdate");
          Destroy(this);

            
        }
    }

    public void Init(float dauer,float schaden)
    {
        Dauer = dauer;
        Schaden = schaden;
    }
}
