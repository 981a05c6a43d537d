/*
 * Checks for the player tag on trigger entry, but the matching branch holds no statements, so
 * contact changes nothing.
 */
using UnityEngine;

public class Key : ItemBase
{
    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {

        }
    }

}
