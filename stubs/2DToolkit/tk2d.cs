// Stand-in for 2D Toolkit: sprite name and colour, animator clip state, touch buttons.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
    public string spriteName;

    /// <summary>
    /// Only records the name here; 2D Toolkit would switch the displayed sprite from its
    /// collection.
    /// </summary>
    public void SetSprite(string newName)
    {
        spriteName = newName;
    }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string clipName;
    public bool playing;

    public void Play()
    {
        playing = true;
    }

    public void Play(string clip)
    {
        clipName = clip;
        playing = true;
    }

    public bool IsPlaying(string clip)
    {
        return playing && clipName == clip;
    }

    public void Stop()
    {
        playing = false;
    }

    public void StopAndResetFrame()
    {
        playing = false;
    }
}

public class tk2dButton : MonoBehaviour
{
    public delegate void ButtonHandlerDelegate(tk2dButton source);
    public event ButtonHandlerDelegate ButtonDownEvent, ButtonUpEvent, ButtonAutoFireEvent;

    public void Press()
    {
        ButtonDownEvent?.Invoke(this);
        ButtonAutoFireEvent?.Invoke(this);
    }

    public void Release()
    {
        ButtonUpEvent?.Invoke(this);
    }
}
