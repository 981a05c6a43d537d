/*
 * Collects every object tagged Bridge at Start. The first time the player touches the lever, it
 * plays its animation and hides those bridges one after another.
 */
using System;
using UnityEngine;

public class Lever : ItemBase
{
    private GameObject[] bridges;
    bool HasAction;
    void Start()
    {
        bridges = GameObject.FindGameObjectsWithTag("Bridge");
    }

    public void Action()
    {
        for (int i = 0; i < bridges.Length; i++)
        {
            // Each bridge is hidden 0.1 s after the previous one, in the order
            // FindGameObjectsWithTag returned them; three bridges vanish at 0, 0.1 and 0.2 s. The
            // index is passed as an argument, so each callback hides its own bridge.
            Run.After(i * 0.1f, i, delegate(int index) {
                bridges[index].SetActive(false);
            });
        }
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player") && !HasAction)
        {
            anim.Play();
            Action();
            HasAction = true;
        }
    }

}
