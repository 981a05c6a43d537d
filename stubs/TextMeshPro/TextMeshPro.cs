// Stand-in for TextMeshPro: a 3D text that only keeps its string.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.MonoBehaviour
    {
        public string text;
    }
}
