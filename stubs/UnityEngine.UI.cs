// Stand-in for Unity UI, written for this project: only what SortVisualizer calls.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        /// <summary>
        /// Unity UI's Image.color is a Color; this stub holds a Color32.
        /// </summary>
        public Color32 color = new Color32(255, 255, 255, 255);
    }
}
