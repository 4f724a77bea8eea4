/*
 * Holds a private chase target and a public chase flag, without methods.
 */
using UnityEngine;

public class MonsterMovement : MonoBehaviour
{
    private Transform VerfolgendesZiel;
    public bool gegnerVerfolgen;
}
