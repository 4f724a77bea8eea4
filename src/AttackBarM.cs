using UnityEngine;

public class AttackBarM : MonoBehaviour
{
    public GameObject AttackGuiM;
    public float attacktemp;
    public float attackSpeedCurrentCall;
    public float attackSpeedDurch10;

    /// <summary>
    /// Bar width is 2 * attacktemp / Attackspeed and refills in tenths. With Attackspeed 0.5, it
    /// grows by 0.05 every 0.05 s.
    /// </summary>
    public void updateAttackGuiMView()
    {
        attackSpeedCurrentCall = GetComponent<StatsVonGameObject>().Attackspeed;
        attackSpeedDurch10 = attackSpeedCurrentCall / 10;
        Vector3 theScale = AttackGuiM.transform.localScale;
        theScale.x = 2 * (attacktemp / attackSpeedCurrentCall);
        AttackGuiM.transform.localScale = theScale;
        if (attacktemp < attackSpeedCurrentCall)
        {
            Invoke("updateAttacktemp", attackSpeedDurch10);
        }
        else
        {
            attacktemp = attackSpeedCurrentCall;
        }
    }

    void updateAttacktemp()
    {
        // Stops refilling once the next step would reach the full value.
        if (attacktemp + attackSpeedDurch10 < attackSpeedCurrentCall)
        {
            attacktemp += attackSpeedDurch10;
            updateAttackGuiMView();
        }
    }
}
