/*
 * Foot trigger that, on touching an enemy head, bounces the player through JumpOnHead and then
 * calls Hurt on the head's parent enemy. Enemy types are checked in a fixed order and only the
 * first match is hurt. A head whose parent is none of these types still gives the bounce.
 */
using UnityEngine;

public class PlayerLeg : Rooster.MonoBase
{
    public PlayerController2D playerController2D;
    
    public override void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag("EnemyHead"))
		{            
            playerController2D.JumpOnHead();
			if(col.transform.parent.GetComponent(typeof(EnemyMushRoom)))
			{
                col.transform.parent.GetComponent<EnemyMushRoom>().Hurt(gameObject);
			}
			else if(col.transform.parent.GetComponent(typeof(EnemyTurtle)))
			{
				col.transform.parent.GetComponent<EnemyTurtle>().Hurt(gameObject);
			}
			else if(col.transform.parent.GetComponent(typeof(EnemyGunBullet)))
			{
				col.transform.parent.GetComponent<EnemyGunBullet>().Hurt(gameObject);
			}
			else if(col.transform.parent.GetComponent(typeof(EnemyBird)))
			{
				col.transform.parent.GetComponent<EnemyBird>().Hurt(gameObject);
			}
            else if(col.transform.parent.GetComponent(typeof(EnemyBat)))
			{
				col.transform.parent.GetComponent<EnemyBat>().Hurt(gameObject);
			}
            else if(col.transform.parent.GetComponent(typeof(EnemyTurtleJump)))
			{
                col.transform.parent.GetComponent<EnemyTurtleJump>().Hurt(gameObject);
			}
		}
	}   
}
