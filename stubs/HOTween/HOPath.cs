// Stand-in for HOTween's path editor: only the waypoints, which DOPath follows.
namespace Holoville.HOTween.Path
{
    public class HOPath : UnityEngine.MonoBehaviour
    {
        public UnityEngine.Vector3[] Points;
    }
}
