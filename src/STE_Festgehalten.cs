using UnityEngine;

/// <summary>
/// Roots a target: only movement speed goes to 0 and attacks keep working, unlike STE_Betaeupt.
/// </summary>
public class STE_Festgehalten : MonoBehaviour
{
    public StatusEffecteEnum StatusEffekt = StatusEffecteEnum.Festgehalten;
    public float Wiederholungsrate = 1;
    public float Dauer;
    private float speed = 0;
    /// <summary>
    /// Never changed in this class, because attack speed is left alone here.
    /// </summary>
    private float attackspeed = 0;

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("customUpdate", 0, Wiederholungsrate);

        if (this.gameObject != null)
        {
            // Enemies are checked first; the player's speed is used only when there is no
            // StatsVonGameObject.
            if (this.gameObject.GetComponent<StatsVonGameObject>() != null)
            {
                // Saves the speed before zeroing it. A second hold on top saves 0 and gives back
                // nothing at the end.
                speed = (this.gameObject.GetComponent<StatsVonGameObject>().Speed);
                this.gameObject.GetComponent<StatsVonGameObject>().Speed = 0;

            }
            else if (this.gameObject.GetComponent<Playercrontroller23>() != null)
            {
                speed = (this.gameObject.GetComponent<Playercrontroller23>().speed);
                this.gameObject.GetComponent<Playercrontroller23>().speed = 0; ;

            }
        }
    }

    void customUpdate()
    {
        // The tick at time zero counts too, so Dauer 3 keeps the target held for about two
        // seconds.
        Dauer--;
        if (Dauer <= 0)
        {
            CancelInvoke("customUpdate");
            if (this.gameObject.GetComponent<StatsVonGameObject>() != null)
            {
                this.gameObject.GetComponent<StatsVonGameObject>().Speed += speed;

            }
            else if (this.gameObject.GetComponent<Playercrontroller23>() != null)
            {
                // Gives back the player speed taken in Start.
                this.gameObject.GetComponent<Playercrontroller23>().speed += speed;
            }
            Destroy(this);
        }
    }

    public void Init(float dauer)
    {
        Dauer = dauer;

    }
}
