/*
 * Animates an attack-recharge bar. Each call sets AttackGuiM's x scale to twice attacktemp over
 * Attackspeed and schedules updateAttacktemp. That method adds a tenth of Attackspeed and calls
 * back in, so the bar grows from 0 to 2 in ten steps over Attackspeed seconds.
 */
using UnityEngine;

public class AttackBarM : MonoBehaviour
{
    public GameObject AttackGuiM;
    public float attacktemp;
    public float attackSpeedCurrentCall;
    public float attackSpeedDurch10;

    public void updateAttackGuiMView()
    {
        // Attackspeed is read again on every step, so changing it mid-fill changes both the step
        // size and the target.
        attackSpeedCurrentCall = GetComponent<StatsVonGameObject>().Attackspeed;
        attackSpeedDurch10 = attackSpeedCurrentCall / 10;
        Vector3 theScale = AttackGuiM.transform.localScale;
        // With Attackspeed 0.5 and attacktemp 0.25 the x scale is 1, half the full width of 2.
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
        // The last step stops at the full value, which updateAttackGuiMView then keeps.
        if (attacktemp < attackSpeedCurrentCall)
        {
            attacktemp = Mathf.Min(attacktemp + attackSpeedDurch10, attackSpeedCurrentCall);
            updateAttackGuiMView();
        }
    }
}
