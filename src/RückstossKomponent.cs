/*
 * Pushes this object's Rigidbody2D with an impulse along a given direction, scaled by strength.
 */
using UnityEngine;

public class RückstossKomponent : MonoBehaviour
{
    private Rigidbody2D rb2d;
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    public void doRückstoss(Vector3 richtung, float stärke, bool istGegnerlinksVonObjekt)
    {
        rb2d.AddForce(richtung * stärke, ForceMode2D.Impulse);
    }
}
