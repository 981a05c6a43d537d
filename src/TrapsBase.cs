/*
 * Base class that caches sibling components in Awake for subclasses, and mirrors the object by
 * negating one local-scale axis.
 */
using UnityEngine;
using Rooster;

public class TrapsBase : MonoBase
{
    [HideInInspector] public BoxCollider2D boxcollider2D;
    [HideInInspector] public Rigidbody2D rigid;

    protected tk2dSprite itemSprite;
    protected tk2dSpriteAnimator anim;
    protected MeshRenderer meshRenderer;

    /// <summary>
    /// Overrides must call this so the cached fields are set; GetComponent gives null for any
    /// component the object lacks.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        meshRenderer = GetComponent<MeshRenderer>();
        itemSprite = GetComponent<tk2dSprite>();
        anim = GetComponent<tk2dSpriteAnimator>();
        boxcollider2D = GetComponent<BoxCollider2D>();
        rigid = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// Calling this twice restores the scale, for example x goes 2, then -2, then 2.
    /// </summary>
    public void FlipX()
    {
        var scale = trans.localScale;
        scale.x *= -1;
        trans.localScale = scale;
    }
    
    public void FlipY()
    {
        var scale = trans.localScale;
        scale.y *= -1;
        trans.localScale = scale;
    }
}
