// Stand-in for TextMeshPro (TMPro): a text component that keeps its text; no rendering.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}
