/*
 * Moves the player to the doorOut transform whenever the player enters the door's trigger.
 */
using UnityEngine;

public class Door : ItemBase
{
    public Transform doorOut;
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            ControllerManager.player.SetPosition(doorOut);
        }
    }

}
