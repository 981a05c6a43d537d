/*
 * Moves a spawned mushroom sideways at Constants.SpeedMushRoom once Move has been called. Every
 * frame, a horizontal line as wide as its box collider is cast through its centre, and any hit on
 * LayerMask reverses the direction. Touching an AreaDeath trigger returns it to the pool.
 */
using UnityEngine;

public class MushRoom : ItemBase
{
    public LayerMask LayerMask;
    Vector3 Vdirection;
    bool IsMove;
    public int score;

    public void Visible(bool visible)
    {
        if (visible)
            meshRenderer.enabled = true;
        else
            meshRenderer.enabled = false;
    }

    public void Move()
    {
        // The direction always starts to the right, whatever the previous direction was.
        Vdirection = Vector3.right;
        IsMove = true;
    }

    void Update()
    {
        if (!IsMove)
            return;
        trans.Translate(Vdirection * Constants.SpeedMushRoom * Time.deltaTime);

        // The line spans the collider's width at its centre height, so only obstacles level with
        // the mushroom flip it.
        LineCastHelper.CreateLine(trans.position.x - boxcollider2D.size.x / 2, trans.position.y,
            trans.position.x + boxcollider2D.size.x / 2, trans.position.y, LayerMask, (RaycastHit2D ray) =>
        {
            
            if(ray.collider != null)
            {
                if (Vdirection == Vector3.left)
                    Vdirection = Vector3.right;
                else
                    Vdirection = Vector3.left;
            }
        }, true);
    }

    public override void OnTriggerEnter2D(Collider2D col)
    {
        if (col.CompareTag("AreaDeath"))
        {
            Rooster.PoolUtils.Despawn(trans);
        }
    }
}
