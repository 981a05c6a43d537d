/*
 * Makes this object's transform the player's checkpoint whenever the player's body enters its
 * trigger.
 */
using UnityEngine;

public class CheckPoint : ItemBase
{
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            ControllerManager.player.SetCheckPoint(trans);
        }
    }

}
