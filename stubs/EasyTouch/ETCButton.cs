// Stand-in for EasyTouch Controls: a button whose events the host invokes.
using UnityEngine;
using UnityEngine.Events;

public class ETCButton : MonoBehaviour
{
    public UnityEvent onDown = new UnityEvent(), onUp = new UnityEvent();
}
