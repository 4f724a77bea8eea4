/*
 * Makes the object wander randomly for a limited number of ticks. Each tick picks a new target up
 * to the current Speed away on x and y around the current position. Update moves toward that
 * target at Speed units per second and flips the sprite to face the way it moves. Start sets the
 * confusion flag on the stats or player component, and the last tick clears it and removes this
 * component.
 */
using UnityEngine;

public class STE_Verwirrung : MonoBehaviour
{


    public StatusEffecteEnum StatusEffekt = StatusEffecteEnum.Verwirrung;

    public float Wiederholungsrate = 1;

    public float Dauer;

    private float Speed;

    private float attackspeed;
    private Vector3 currentPosititon;
    private float step;

    void Start()
    {
        Speed = GetComponent<StatsVonGameObject>().Speed;
        InvokeRepeating("customUpdate", 0, Wiederholungsrate);
		if (this.gameObject != null)
		{
			if (gameObject.GetComponent<StatsVonGameObject>() != null)
			{
				gameObject.GetComponent<StatsVonGameObject>().isVerwirrt = true;
			}
			else if (gameObject.GetComponent<Playercrontroller23>() != null)
			{
				gameObject.GetComponent<Playercrontroller23>().isBetaeupt = true;
			}
		}
	}

    void Update()
    {
        step = Speed * Time.deltaTime; // calculate distance to move
        transform.position = Vector3.MoveTowards(transform.position, currentPosititon, step);
        Vector3 aktPosion = transform.localPosition;

        float facingDirection = -1;
        // Faces right only when at least one unit left of the target; in every other case it faces
        // left.
        if (aktPosion.x <= currentPosititon.x - 1) { facingDirection = 1; }
        else if (aktPosion.x >= currentPosititon.x) { facingDirection = -1; }

        // Flips only when the wanted direction differs from isLookingRight, so the scale is not
        // toggled every frame.
        if ((facingDirection < 0 && GetComponent<StatsVonGameObject>().isLookingRight) || (facingDirection > 0 && !GetComponent<StatsVonGameObject>().isLookingRight) )
        {
            Flip();
        }

    }

    void customUpdate()
    {
        Speed = GetComponent<StatsVonGameObject>().Speed;
		currentPosititon = transform.position;
		// A Speed of 2 gives a target up to 2 units away on each axis.
		currentPosititon.x += Random.Range(-Speed, Speed);
		currentPosititon.y += Random.Range(-Speed, Speed);
       
        Dauer--;
        if (Dauer <= 0)
        {
			CancelInvoke("customUpdate");
			if (gameObject.GetComponent<StatsVonGameObject>() != null)
			{
				gameObject.GetComponent<StatsVonGameObject>().isVerwirrt = false;
			}
			else if (gameObject.GetComponent<Playercrontroller23>() != null)
			{
				gameObject.GetComponent<Playercrontroller23>().isVerwirrt = false;
			}
			Destroy(this);
        }
    }
    public void Init(float dauer)
    {
        Dauer = dauer;
    }
    void Flip()
    {
        // Mirrors by negating the x scale so the sprite matches the toggled flag.
        GetComponent<StatsVonGameObject>().isLookingRight = !GetComponent<StatsVonGameObject>().isLookingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;

    }

}
