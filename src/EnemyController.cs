/*
 * Shared base for enemies. Awake caches the renderer, animator, collider and rigidbody. Subclasses
 * pick among the death helpers, which disable collisions, stop all coroutines and show the score
 * unless a death area caused the death. Patrolling runs as two coroutines: BeginMove translates
 * along VDirection and turns when a line ahead hits LayerMaskMove, and CheckRay turns when a line
 * down at the leading edge finds nothing. Both write the same VDirection, revert and localScale,
 * which keeps them in step.
 */
using UnityEngine;
using System.Collections;
using Rooster;

public abstract class EnemyController :MonoBase {

    [Header("Cấu hình enemy")]
    public string prefixAnimation;
    public float speed;
    public float HP;
    public float damage;
    public int score;
    public LayerMask LayerMaskMove;
    public bool walkAwake;
    [HideInInspector] public BoxCollider2D boxcollider2D;
    [HideInInspector] public Rigidbody2D rigid;
    [HideInInspector] public bool IsDeath;
    protected tk2dSpriteAnimator anim;
    protected float timeDeath = 2f;
    
    protected MeshRenderer meshRenderer;
    protected bool IsMove;
    protected bool IsAreaDeath;
    /// <summary>
    /// Unflipped scale faces left; VRight mirrors x to face right.
    /// </summary>
    protected Vector3 VLeft = new Vector3(1, 1, 1);
    protected Vector3 VRight = new Vector3(-1, 1, 1);
    
    protected Vector3 VDirection;
    
    public override void Awake () {
        base.Awake();
        meshRenderer = GetComponent<MeshRenderer>();
        anim = GetComponent<tk2dSpriteAnimator>();
        boxcollider2D = GetComponent<BoxCollider2D>();
        rigid = GetComponent<Rigidbody2D>();
        VDirection = Vector3.left;
    }

    public virtual void OnEnable() {
      
    }


    public void PlayAnimation(string animation) {
        // Clip names are prefix, underscore, then state; for example, prefix Bat with state Death
        // plays Bat_Death.
        anim.Play(prefixAnimation + "_" + animation);
    }

    public void Flip() {
        
        Vector3 v = trans.localScale;
        v.x *= -1;
        trans.localScale = v;
    }
    
    public void FlipY() {
        
        Vector3 v = trans.localScale;
        v.y *= -1;
        trans.localScale = v;
    }
    
    /// <summary>
    /// Resets the whole scale, so a prior FlipY is undone; any other direction value leaves the
    /// scale unchanged.
    /// </summary>
    public void Flip(DirectionEnum direction) {
        if (direction == DirectionEnum.Left) {
            trans.localScale = Vector3.one;
        } else if (direction == DirectionEnum.Right) {
            Vector3 v = Vector3.one;
            v.x = -1;
            trans.localScale = v;
        }
    }

    /// <summary>
    /// 1 while moving left and -1 while moving right; it picks which side of the collider the
    /// probes start from.
    /// </summary>
    private int revert = 1;

    /// <summary>
    /// Turns the enemy into a tumbling body. The collider goes off so it takes no more hits, the
    /// rigidbody becomes dynamic and free to spin, and velocity is set to (1, 2.5) for an immediate
    /// arc.
    /// </summary>
    public void DropDeath() {
        boxcollider2D.enabled = false;
        rigid.isKinematic = false;
        rigid.freezeRotation = false;
        
        rigid.AddForce(new Vector2(20,30));
        rigid.AddTorque(-60);
        rigid.velocity = new Vector2(1, 2.5f);
        
        
        SingletonGame<EffectManager>.Instance.EnemyDeath(trans);
        this.StopAllCoroutines();
        if (!IsAreaDeath) {
            HudText.ShowScore(trans, score);
        }
    }

    /// <summary>
    /// Freezes the body in place instead of letting it fall.
    /// </summary>
    public void DeactiveRigid() {
        boxcollider2D.enabled = false;
        rigid.isKinematic = true;
        this.StopAllCoroutines();
        if (!IsAreaDeath) {
            HudText.ShowScore(trans, score);
        }
    }

    /// <summary>
    /// Same as DropDeath, but also sets gravityScale to 1 so enemies that float still fall.
    /// </summary>
    public void FlyDrop() {
        boxcollider2D.enabled = false;
        rigid.freezeRotation = false;
        rigid.isKinematic = false;
        rigid.gravityScale = 1;
        rigid.AddForce(new Vector2(20,30));
        rigid.AddTorque(-60);
        rigid.velocity = new Vector2(1, 2.5f);
        
        
        SingletonGame<EffectManager>.Instance.EnemyDeath(trans);
        this.StopAllCoroutines();
        if (!IsAreaDeath) {
            HudText.ShowScore(trans, score);
        }
    }

    public void AnoDrop() {
        if (!IsAreaDeath) {
            HudText.ShowScore(trans, score);
        }
    }

    public void StartCheckRay() {
        StartCoroutine("CheckRay");
    }

    public void StartCheckMove() {
        StartCoroutine("BeginMove");
    }
    
       
    public void StopCheckRay() {
        StopCoroutine("CheckRay");
    }
    
    public void StopCheckMove() {
        StopCoroutine("BeginMove");
    }

    IEnumerator CheckRay() {
        
        while (true) {
            // Runs after each physics step, where Time.deltaTime returns the fixed step.
            yield return new WaitForFixedUpdate();
            // Vertical probe at the leading edge, from 0.1 above to 0.3 below the pivot; for
            // example, width 1 with revert 1 probes at x - 0.5. No hit means no ground ahead, so
            // the enemy turns.
            LineCastHelper.CreateLine(trans.position.x - revert * boxcollider2D.size.x / 2 , trans.position.y + 0.1f,
                                      trans.position.x - revert * boxcollider2D.size.x / 2  , trans.position.y - 0.3f, LayerMaskMove, (ray) => {
                                          if (ray.collider == null) {
                                              if (VDirection == Vector3.left) {
                                                  VDirection = Vector3.right;
                                                  trans.localScale = VRight;
                                                  revert = -1;
                                              } else {
                                                  VDirection = Vector3.left;
                                                  trans.localScale = VLeft;
                                                  revert = 1;
                                              }
                                          }
                                      }, true);
        }
        
    }
    
    IEnumerator BeginMove() {
        while (true) {
            yield return new WaitForFixedUpdate();
            trans.Translate(VDirection * speed * Time.deltaTime);
            // Horizontal probe at half height, from the pivot to 0.12 past the leading edge; any
            // hit means a wall, so the enemy turns.
            LineCastHelper.CreateLine(trans.position.x - (boxcollider2D.size.x / 2 + 0.12f) * revert , trans.position.y + boxcollider2D.size.y / 2,
                                      trans.position.x  , trans.position.y + boxcollider2D.size.y / 2, LayerMaskMove, (ray) => {
                                          if (ray.collider != null) {
                                              if (VDirection == Vector3.left) {
                                                  VDirection = Vector3.right;
                                                  trans.localScale = VRight;
                                                  revert = -1;
                                              } else {
                                                  VDirection = Vector3.left;
                                                  trans.localScale = VLeft;
                                                  revert = 1;
                                              }
                                              
                                          }
                                      }, true);
        }
    }
    
    public abstract void Hurt(GameObject go);
}
