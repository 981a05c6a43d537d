/*
 * Tags its object as AreaDeath on layer 15 at start, then calls Death on entering players and Hurt
 * on entering enemies.
 */
using UnityEngine;

public class AreaDeath : Rooster.MonoBase {

	void Start ()
	{
        this.tag = "AreaDeath";
        this.gameObject.layer = 15;
	}

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("Player"))
        {
            col.GetComponent<PlayerController>().Death();
        }
        else if (col.CompareTag("Enemy") && col != null && col.GetComponent(typeof(EnemyController)))
        {
            // Runs only for Enemy-tagged colliders that carry an EnemyController, passing this
            // zone's object.
            col.GetComponent<EnemyController>().Hurt(gameObject);
        }
    }
}
