/*
 * Shows status-effect icons in a row above the object and removes each one when its countdown
 * ends. NeuerStatusEffektGUI spawns an icon as a child, stores its Ablinkzeit and appends it to
 * the list. An icon whose sprite is already listed is hidden with alpha 0. AbblinkzeitVerringern
 * runs every second from Start, lowers each icon's Ablinkzeit by one and destroys icons at or
 * below zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffekteueberM : MonoBehaviour
{
    public GameObject EffektBild;
    public List<GameObject> EffekteIconsÜberMList = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("AbblinkzeitVerringern", 0f, 1f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void NeuerStatusEffektGUI(GameObject StatusEffektIcon, float Abblinkzeit)
    {
        // Slots are 0.15 apart from x offset -0.435, counted by list size including hidden icons;
        // with two icons listed the new one sits at x -0.135, y 0.98.
        Vector3 pos = this.gameObject.transform.position + new Vector3(-0.435f + EffekteIconsÜberMList.Count * 0.15f, 0.98f, 0);
        GameObject temp = Instantiate(StatusEffektIcon, pos, Quaternion.identity, transform);
        Debug.Log("EffekteIconsüberlistcount = " + EffekteIconsÜberMList.Count + " Count*0.45f" + EffekteIconsÜberMList.Count * 0.15f);
        // The comparison uses the prefab's sprite; a hidden duplicate still takes a slot and
        // counts down.
        for (int i = 0; i < EffekteIconsÜberMList.Count && EffekteIconsÜberMList.Count != 0; i++)
        {
            if (StatusEffektIcon.GetComponent<SpriteRenderer>().sprite == EffekteIconsÜberMList[i].GetComponent<SpriteRenderer>().sprite)
            {
                Color temppcolor = temp.GetComponent<SpriteRenderer>().color;
                temppcolor.a = 0;
                temp.GetComponent<SpriteRenderer>().color = temppcolor;
            }
        }
        temp.GetComponent<StatusEffekteueberMAbblinkzeit>().Ablinkzeit = Abblinkzeit;
        EffekteIconsÜberMList.Add(temp);
    }

    void AbblinkzeitVerringern()
    {
        for (int i = 0; i < EffekteIconsÜberMList.Count && EffekteIconsÜberMList.Count != 0; i++)
        {
            // Null entries are skipped but stay in the list, so they still push later icons to the
            // right.
            if (EffekteIconsÜberMList[i] != null)
            {
                EffekteIconsÜberMList[i].GetComponent<StatusEffekteueberMAbblinkzeit>().Ablinkzeit--;
                if (EffekteIconsÜberMList[i].GetComponent<StatusEffekteueberMAbblinkzeit>().Ablinkzeit <= 0)
                {
                    GameObject temp = EffekteIconsÜberMList[i];
                    EffekteIconsÜberMList.RemoveAt(i);
                    Destroy(temp);
                    // RemoveAt shifts later items down, so i steps back to visit the item now at
                    // this index.
                    i--;
                }
            }
        }
    }
}
