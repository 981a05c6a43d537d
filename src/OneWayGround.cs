/*
 * Moves the platform along its HOPath points, offset from its start position. The movement is at
 * constant speed and ping-pongs forever. The speed field is passed as the tween duration in
 * seconds, so a larger value means slower travel.
 */
using DG.Tweening;
using Holoville.HOTween.Path;
using UnityEngine;

public class OneWayGround : ItemBase
{
    private HOPath path;
    public float speed;
    void Start()
    {
        path = GetComponent<HOPath>();
        trans.DOPath(path.Points, speed, PathType.Linear, PathMode.Ignore).SetEase(Ease.Linear).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
