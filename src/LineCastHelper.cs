using System;
using UnityEngine;

public class LineCastHelper
{
    // The hit, empty or not, goes to the callback; draw (an editor debug line) draws nothing here.
    public static void CreateLine(float x1, float y1, float x2, float y2, int layerMask, Action<RaycastHit2D> callback, bool draw = false)
    {
        callback(Physics2D.Linecast(new Vector2(x1, y1), new Vector2(x2, y2), layerMask));
    }
}
