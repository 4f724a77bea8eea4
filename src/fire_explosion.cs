/*
 * Spawned explosion that, at Start, damages each object tagged Monster within 3 units once. It
 * also damages the first Monster whose trigger it touches and then destroys itself. Otherwise it
 * removes itself once its "fire_explosion" animation state has played through.
 */
using System.Collections.Generic;
using UnityEngine;

public class fire_explosion : MonoBehaviour
{

    public float Damage;
    public SchadensartenEnum schadensart;
    /// <summary>
    /// Compared with the distance between centres, so a monster counts when its position is within
    /// 3 units.
    /// </summary>
    float searchingRadius = 3;
    public Animator anim;
    List<GameObject> zielObjekte = new List<GameObject>();


    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Monster")
        {
            collision.gameObject.GetComponent<EnemyHealth>().ApplyDamage(Damage, schadensart);
            Destroy(this.gameObject);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        GameObject[] Gameobjects = GameObject.FindGameObjectsWithTag("Monster");
        for (int i = 0; i < Gameobjects.Length; i++)
        {
            if (Vector3.Distance(transform.position, Gameobjects[i].transform.position) <= searchingRadius)
            { Debug.Log("Enemy ist in der Nähe");
                // Start runs once, so the list begins empty and the Contains check only keeps
                // duplicates out.
                if (zielObjekte.Contains(Gameobjects[i]) == false)
                {
                    zielObjekte.Add(Gameobjects[i]);
                }
            }
            else { if (zielObjekte.Contains(Gameobjects[i]) == true) { zielObjekte.Remove(Gameobjects[i]); } }
        }
        makeAllDamage();
    }

    void makeAllDamage()
    {
        for (int i = 0; i < zielObjekte.Count; i++)
        {
            if (zielObjekte[i] != null)
            {
                // Each listed monster takes Damage once here; one that also touches the trigger
                // can take Damage a second time.
                zielObjekte[i].gameObject.GetComponent<EnemyHealth>().ApplyDamage(Damage, schadensart);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (anim.GetCurrentAnimatorStateInfo(0).IsName("fire_explosion")) { 
        // A normalizedTime of 1 means one full play of the state; checking the state name first
        // skips any other state that plays before the explosion.
        if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1)
        {
            Destroy(this.gameObject);
        }
        }
    }
}
