/*
 * Drops the platform when the player touches it. After 0.2 s it is made non-kinematic so it falls.
 * Three seconds later it is put back at the position recorded in Start and made kinematic again.
 */
using UnityEngine;

public class OneWayDrop : ItemBase
{
    Vector3 _currentPosition;
    void Start()
    {
        // The rest position is taken once, in Start, and every reset returns to it.
        _currentPosition = trans.position;
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if(col.CompareTag("Player"))
        {
            Run.After(0.2f, () =>
            {
                rigid.isKinematic = false;
                Run.After(3, () =>
                {
                    trans.position = _currentPosition;
                    rigid.isKinematic = true;
                });

            });
        }
    }
}
