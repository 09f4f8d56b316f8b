// Stand-in for TextMeshPro, written for this project: only what SortVisualizer calls.
using UnityEngine;

namespace TMPro
{
    /// <summary>
    /// Plain field; TextMeshPro's text is a property that redraws.
    /// </summary>
    public class TMP_InputField : Component
    {
        public string text = "";
    }

    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }
}
