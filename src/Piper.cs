/*
 * Tells the player's PlayerController which pipe it is standing in. It passes itself on trigger
 * entry and null on exit. The pipePoint and cameraPoint fields are public for other code to read.
 */
using UnityEngine;

public class Piper : ItemBase
{
    public Transform pipePoint;
    public Transform cameraPoint;

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player"))
        {
            col.GetComponent<PlayerController>().SetPiper(this);
        }
    }

    public override void OnTriggerExit2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            col.GetComponent<PlayerController>().SetPiper(null);
        }
    }

}
