// Stand-in for NGUI: widgets, grid, AddChild and tweens that run in real time.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 100f;

    /// <summary>
    /// Places active children in a single row along x, unlike NGUI's UIGrid, which also wraps rows
    /// by its arrangement and line limit.
    /// </summary>
    public void Reposition()
    {
        int n = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t.gameObject.activeSelf)
                t.localPosition = new Vector3(cellWidth * n++, 0f, 0f);
        }
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)Object.Instantiate(prefab, parent.transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = parent.layer;
        return go;
    }
}

public class EventDelegate
{
    public delegate void Callback();
    Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    public void Execute()
    {
        callback();
    }
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    int direction;
    List<EventDelegate> onFinished = new List<EventDelegate>();

    public void PlayForward()
    {
        direction = 1;
    }

    public void PlayReverse()
    {
        direction = -1;
    }

    public void AddOnFinished(EventDelegate del)
    {
        onFinished.Add(del);
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        onFinished.Remove(del);
    }

    void Update()
    {
        if (direction == 0)
            return;
        factor += direction * Time.unscaledDeltaTime / duration;
        bool end = factor < 1e-5f || factor > 1f - 1e-5f;
        if (end)
            factor = direction > 0 ? 1f : 0f;
        OnUpdate(factor);
        if (!end)
            return;
        direction = 0;
        foreach (EventDelegate del in onFinished.ToArray())
            del.Execute();
    }

    protected abstract void OnUpdate(float f);
}

public class TweenAlpha : UITweener
{
    public float from, to = 1f, value;

    /// <summary>
    /// Only stores value; NGUI's TweenAlpha sets the widget's alpha.
    /// </summary>
    protected override void OnUpdate(float f)
    {
        value = from + (to - from) * f;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float f)
    {
        transform.localPosition = from + (to - from) * f;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float f)
    {
        transform.localScale = from + (to - from) * f;
    }
}
