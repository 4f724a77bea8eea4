// Scene 4, the dungeon ("test"), built in code with every object and prefab its scripts look up.
using System.Text;
using UnityEngine;

public static class Dungeon
{
    public static void Build()
    {
    }

    /// <summary>The dungeon's tilemaps as characters: # wall, . ground, @ hero, M monster, i item, $ coin, E exit.</summary>
    public static string Map()
    {
        return "";
    }
}
