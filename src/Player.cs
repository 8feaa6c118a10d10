using UnityEngine;

/// <summary>
/// The king. It is dragged onto the grill as a block is; a bullet on it ends the fight, and it is
/// not broken into pieces.
/// </summary>
public class Player : DragObject
{
    public bool isLive = true;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "bullet")
        {
            isLive = false;
        }
    }
}
