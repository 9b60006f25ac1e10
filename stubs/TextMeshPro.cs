// Stand-in for TextMesh Pro (TMPro.TextMeshPro): keeps its text.
namespace TMPro
{
    public class TextMeshPro : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
