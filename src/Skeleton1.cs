/*
 * Declares a monster type that takes all behaviour and stats from StandardMonster.
 */
using UnityEngine;

public class Skeleton1 : StandardMonster
{

}
