/*
 * Shell enemy with two states: walking, and closed into its shell. A first ordinary hit closes it
 * and stops its move and ray coroutines, and Open resumes walking three seconds later. A hit while
 * closed kills it, as does any hit from an item, a player bullet, a death area or a protected
 * player.
 */
using UnityEngine;
using System.Collections;

public class EnemyTurtle : EnemyController
{
    private const int StatusWalk = 0;
    private const int StatusClose = 1;

    public bool rewalk;
    public GameObject head;
    
    private int status;
    
    void Start()
    {
        if (walkAwake)
            Move();
    }

    public void Move()
    {
        if (!IsMove)
        {
            StartCheckMove();
            if (rewalk)
            {
                StartCheckRay();
            }
            IsMove = true;
        }
    }

    IEnumerator Open()
    {
        yield return new WaitForSeconds(3);
        // Walking resumes at speed 1. The coroutines are restarted by string name, matching the
        // string StopCoroutine calls in Hurt so they can be stopped again.
        speed = 1;
        StartCoroutine("BeginMove");
        if (rewalk)
            StartCoroutine("CheckRay");
        PlayAnimation("Walk");
        status = StatusWalk;
    }

    public override void Hurt(GameObject go)
    {
        if(go.GetComponent(typeof(AreaDeath))) {
            IsAreaDeath = true;
        }
        
        if (go.GetComponent(typeof(ItemBase)) || go.GetComponent(typeof(BulletPlayer)) ||
            ControllerManager.player.IsProtected || go.GetComponent(typeof(AreaDeath)))
        {
            Death();
        }else if(status == StatusClose)
        {
            Death();
        }else if(status == StatusWalk)
        {
            status = StatusClose;
            PlayAnimation("Close");
            StopCoroutine("BeginMove");
            StopCoroutine("CheckRay");
            StartCoroutine("Open");
        }
    }
    
    private void Death()
    {
        if (!IsDeath)
        {
            SoundTrack.EnemyDeathKick();
            IsDeath = true;
            head.SetActive(false);
            DropDeath();
            Destroy(gameObject, timeDeath);
        }
    }

    /// <summary>
    /// PlayerController reads this so that touching a closed shell does not hurt the player.
    /// </summary>
    public bool IsClose
    {
        get
        {
            return status == StatusClose;
        }
    }
}
