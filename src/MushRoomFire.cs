/// <summary>
/// Holds a pooled fire mushroom still and weightless each time it is enabled. Active hands it back
/// to physics, with the gravity scale still at zero.
/// </summary>
public class MushRoomFire : ItemBase
{
    public int score;
    public override void OnEnable()
    {
        rigid.gravityScale = 0;
        rigid.isKinematic = true;
    }

    public void Active()
    {
        rigid.isKinematic = false;
    }
}
