/*
 * Static helpers that spawn a pooled floating text at a target's position. The text moves up 1.5
 * units over one second, then despawns, and the same value is passed to the game UI as score or
 * lives.
 */
using UnityEngine;
using TMPro;
using Rooster;
using DG.Tweening;

public class HudText
{
    public static void ShowScore( Transform target, int score)
    {
        TextMeshPro txtTrans = PoolUtils.Spawn<TextMeshPro>( "HudText", target.position, Quaternion.identity);     
        txtTrans.text = score.ToString();
        txtTrans.transform.DOMoveY(txtTrans.transform.position.y + 1.5f, 1).OnComplete(()=>{
            PoolUtils.Despawn(txtTrans.transform);
        });
        GameUIManager.Instance.UpdateScore(score);
    }
    
    public static void ShowLife( Transform target, int life)
    {
        TextMeshPro txtTrans = PoolUtils.Spawn<TextMeshPro>( "HudText", target.position, Quaternion.identity);  
        // With life 1 the text reads "1 Up".
        txtTrans.text = life + " Up";
        txtTrans.transform.DOMoveY(txtTrans.transform.position.y + 1.5f, 1).OnComplete(()=>{
            PoolUtils.Despawn(txtTrans.transform);
        });
        GameUIManager.Instance.UpdateLife(life);
    }
}
