/*
 * A ball that follows the mouse cursor and zaps nearby monsters until Dauer seconds have passed.
 * Every frame, Update moves it and updates zielObjekte from all objects tagged Monster within
 * searchingRadius. On its own timer, makeAllDamage spawns a Zap visual toward each listed target
 * and applies damage to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class magic_FlightBall : MonoBehaviour
{

    public float moveSpeed = 2f;
    public float searchingRadius = 1;
    public float damage = 1;
    public float schadensIntervall = 1;
    public float Dauer = 10;
    public SchadensartenEnum schadenart;
    public List<GameObject> zielObjekte = new List<GameObject>();
    public GameObject Zap;
    // Start is called before the first frame update
    void Start()
    {
        // The first damage tick is scheduled with no delay, then one every schadensIntervall
        // seconds; the interval is read only here.
        InvokeRepeating("makeAllDamage", 0, schadensIntervall);
        // The lifetime is fixed at Start, so changing Dauer later has no effect.
        Invoke("selbstzerstören", Dauer);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 temp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        temp.z = transform.position.z;
        // MoveTowards caps each step at moveSpeed × deltaTime, about 0.033 units per frame at 2
        // units/s and 60 fps, and never overshoots the cursor.
        transform.position = Vector3.MoveTowards(transform.position, temp, moveSpeed * Time.deltaTime);
        GameObject[] Gameobjects = GameObject.FindGameObjectsWithTag("Monster");
        for (int i = 0; i < Gameobjects.Length; i++)
        {
            if (Vector3.Distance(transform.position, Gameobjects[i].transform.position) <= searchingRadius)
            {
                Debug.Log("Enemy ist in der Nähe");

                // Monsters inside the radius are added once, and those outside are removed, so a
                // tick hits only the monsters that were in range at the last Update.
                if (zielObjekte.Contains(Gameobjects[i]) == false)
                {
                    zielObjekte.Add(Gameobjects[i]);

                }
            }
            else { if (zielObjekte.Contains(Gameobjects[i]) == true) { zielObjekte.Remove(Gameobjects[i]); } }
        }

    }

    void makeAllDamage()
    {
        for(int i = 0; i < zielObjekte.Count; i++)
        {
            // A monster destroyed since the last Update compares equal to null through Unity's
            // overloaded equality and is skipped.
            if (zielObjekte[i] != null)
            {
                GameObject go = Instantiate(Zap, transform.position, Quaternion.identity);
                // setTarget places the zap between the ball and this target.
                go.GetComponent<magic_FlightBallZap>().setTarget(zielObjekte[i],gameObject.transform);
                zielObjekte[i].gameObject.GetComponent<EnemyHealth>().ApplyDamage(damage, schadenart);

            }
        }
    }

    void selbstzerstören()
    {
        Destroy(this.gameObject);
    }
}
