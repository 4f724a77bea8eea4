/*
 * Component holding one public float, Ablinkzeit, for other code to use.
 */
using UnityEngine;

public class StatusEffekteueberMAbblinkzeit : MonoBehaviour
{

    public float Ablinkzeit;

}
