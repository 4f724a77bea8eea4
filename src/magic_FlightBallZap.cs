/*
 * Short-lived beam visual between the ball and a target. setTarget puts it at the midpoint and
 * turns its x axis toward the target, and it destroys itself after 0.1 s.
 */
using UnityEngine;

public class magic_FlightBallZap : MonoBehaviour
{

    public GameObject Target;


    // Update is called once per frame
    void Update()
    {
        // While it lives, it keeps turning toward the target; once Target is destroyed, reading
        // its transform throws and the empty catch swallows the error.
        try
        {
            Vector3 direction = Target.transform.position - transform.position;
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);

            Invoke("selbstzerstoeren", 0.1f);
        }
        catch { }
    }

    public void setTarget(GameObject target, Transform parent)
    {

        Target = target;
        // The zap sits halfway between the two points: a ball at (0,0) and a target at (4,2) put
        // the zap at (2,1).
        transform.position = parent.position + ((target.transform.position - parent.position) * 0.5f);
        Vector3 direction = Target.transform.position - transform.position;
        // Atan2 gives the direction's angle about z in degrees: (2,1) gives about 26.6°, so the
        // sprite's right side points at the target.
        float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        Invoke("selbstzerstoeren", 0.1f);
    }

    void selbstzerstoeren()
    {
        Destroy(this.gameObject);
    }
}
