/*
 * Jumping enemy that starts with a forward hop. Every frame it then casts a line from 0.2 above
 * its center down to its collider's bottom edge. When that line hits the jump layer, the enemy
 * counts as grounded and gets another hop.
 */
using UnityEngine;

/// <summary>
/// Hopping enemy. Each hit removes the player's damage from HP, and it dies at zero or below or in a death area.
/// </summary>
public class EnemyTurtleJump : EnemyController
{
    public LayerMask layerMaskJump;
    public GameObject head;
    
    public void Move()
    {
        if (!IsMove)
        {
            StartCheckMove();
            rigid.AddForce( new Vector2(10,20));
            rigid.velocity = new Vector2(0.5f, 2.2f);
            IsMove = true;
        }
    }
    
    void Update () 
    {       
        if(!IsMove || IsDeath)return;
        
        LineCastHelper.CreateLine(trans.position.x, 
            trans.position.y + 0.2f,
            trans.position.x,
            trans.position.y - boxcollider2D.size.y/2,
            layerMaskJump, delegate(RaycastHit2D ray) {
            if(ray.collider != null)
            {
                // The hop goes left or right according to VDirection, so the enemy keeps
                // travelling the way it faces.
                if(VDirection == Vector3.left)
                {
                    rigid.AddForce(new Vector2(-10, 30));
                    rigid.velocity = new Vector2(-0.5f, 2.2f);
                }else{
                    rigid.AddForce(new Vector2(10, 30));
                    rigid.velocity = new Vector2(0.5f, 2.2f);
                }
            }
        },true);
    }

    public override void Hurt(GameObject go)
    {
        if (go.GetComponent(typeof(AreaDeath))) {
            IsAreaDeath = true;
        }
        
        HP -= ControllerManager.player.damage;
        
        // The IsDeath check stops later hits from replaying the death. With HP 2 and player damage
        // 1, the first hit leaves HP at 1 and the second brings it to 0 and kills.
        if ((HP <= 0 || IsAreaDeath) && !IsDeath)
        {
            SoundTrack.EnemyDeathKick();
            IsDeath = true;   
            head.SetActive(false);            
            DropDeath();
            EffectManager.Instance.EnemyDeath(trans);
            Destroy(gameObject, timeDeath);
        }
    }
}
