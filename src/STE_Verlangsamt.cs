/*
 * Slows the object it is attached to by a percentage for a limited number of ticks, then gives
 * back exactly the speed it took away. It changes a StatsVonGameObject's Speed if one is present,
 * and otherwise a Playercrontroller23's speed. Init must run before Start so that the percentage
 * and duration are set when the slow is applied.
 */
using UnityEngine;

public class STE_Verlangsamt : MonoBehaviour
{
	public StatusEffecteEnum StatusEffekt = StatusEffecteEnum.Verlangsamt;

	public float Wiederholungsrate = 1;

	public float Dauer;

	public GameObject Summoner;

	private float speed;

	private float abgezogenerSpeed;

	private float SlowStärkeInProzent;

	private float SlowSpeed;

	void Start()
	{
		InvokeRepeating("customUpdate", 0, Wiederholungsrate);
		if (this.gameObject != null)
		{
			if (gameObject.GetComponent<StatsVonGameObject>() != null)
			{
				speed = gameObject.GetComponent<StatsVonGameObject>().Speed;
				SpeedAusrechnen();
				gameObject.GetComponent<StatsVonGameObject>().Speed = SlowSpeed;
				abgezogenerSpeed = speed - SlowSpeed;
			}
			else if (gameObject.GetComponent<Playercrontroller23>() != null)
			{
				speed = gameObject.GetComponent<Playercrontroller23>().speed;
				SpeedAusrechnen();
				gameObject.GetComponent<Playercrontroller23>().speed = SlowSpeed;
				abgezogenerSpeed = speed - SlowSpeed;
			}
		}
	}
    void customUpdate()
    {
        // With Dauer 3 and Wiederholungsrate 1, ticks at 0, 1 and 2 seconds leave 2, 1 and 0,
        // which ends the slow.
        Dauer--;
        if (Dauer <= 0)
        {
			CancelInvoke("customUpdate");
			if (gameObject.GetComponent<StatsVonGameObject>() != null)
			{
				// Adding back the difference, rather than restoring the old value, keeps any speed
				// changes other code made during the slow.
				gameObject.GetComponent<StatsVonGameObject>().Speed += abgezogenerSpeed;
			}
			else if (gameObject.GetComponent<Playercrontroller23>() != null)
			{
				gameObject.GetComponent<Playercrontroller23>().speed += abgezogenerSpeed;
			}
            Destroy(this);
        }
    }
	public void Init(GameObject summoner,float dauer, float SlowStärkeinProzent)
	{
		Dauer = dauer;
		SlowStärkeInProzent = SlowStärkeinProzent;
		Summoner = summoner;
	}
	void SpeedAusrechnen()
	{
		// Example: speed 5 and 40 percent give 5 / 100 * 60 = 3, so 2 is taken away.
		SlowSpeed = speed / 100 * (100 - SlowStärkeInProzent);
	}
}
