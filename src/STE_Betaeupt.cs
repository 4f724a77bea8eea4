using UnityEngine;

/// <summary>
/// Stuns an enemy by setting Speed and Attackspeed to 0, or a player by setting speed to 0, and
/// gives back the amounts it took when it ends.
/// </summary>
public class STE_Betaeupt : MonoBehaviour
{
    public StatusEffecteEnum StatusEffekt = StatusEffecteEnum.Betäubt;
    public float Wiederholungsrate = 1;
    public float Dauer;
    private float speed = 0;
    private float attackspeed = 0;

    // Start is called before the first frame update
    void Start()
    {
        // The first tick at time zero already lowers Dauer, so Init(1) ends the stun on that first
        // tick.
        InvokeRepeating("customUpdate", 0, Wiederholungsrate);

        if (this.gameObject != null)
        {
            
            // Enemies are checked first; the player branch runs only when there is no
            // StatsVonGameObject.
            if (this.gameObject.GetComponent<StatsVonGameObject>() != null)
            {
                // Saves the values before setting them to zero. A second stun on top of this one
                // saves 0 and so gives back nothing when it ends.
                speed = (this.gameObject.GetComponent<StatsVonGameObject>().Speed);
                attackspeed = (this.gameObject.GetComponent<StatsVonGameObject>().Attackspeed);
                this.gameObject.GetComponent<StatsVonGameObject>().Speed = 0;
                this.gameObject.GetComponent<StatsVonGameObject>().Attackspeed = 0;
                this.gameObject.GetComponent<StatsVonGameObject>().isBetaeupt = true;
                
            }
            else if (this.gameObject.GetComponent<Playercrontroller23>() != null)
            {
                speed = (this.gameObject.GetComponent<Playercrontroller23>().speed);
                this.gameObject.GetComponent<Playercrontroller23>().speed = 0;
                this.gameObject.GetComponent<Playercrontroller23>().isBetaeupt = true;

            }
        }
    }

    void customUpdate()
    {
        Dauer--;
        if (Dauer <= 0)
        {
            CancelInvoke("customUpdate");
            // Restores in the same order as Start, so the branch that saved the values is the one
            // that puts them back.
            if (this.gameObject.GetComponent<StatsVonGameObject>() != null)
            {
                this.gameObject.GetComponent<StatsVonGameObject>().Speed += speed;
                this.gameObject.GetComponent<StatsVonGameObject>().Attackspeed += attackspeed;
                this.gameObject.GetComponent<StatsVonGameObject>().isBetaeupt = false;

            }
            else if (this.gameObject.GetComponent<Playercrontroller23>() != null)
            {
                this.gameObject.GetComponent<Playercrontroller23>().speed += speed;
                this.gameObject.GetComponent<Playercrontroller23>().isBetaeupt = false;

            }
            Destroy(this);
        }
    }

    /// <summary>
    /// Set it before Start runs, otherwise Dauer is 0 and the stun ends on the first tick.
    /// </summary>
    public void Init(float dauer)
    {
        Dauer = dauer;

    }
}
