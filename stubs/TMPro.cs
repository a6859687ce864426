// Stand-in for TextMeshPro: a text component that only keeps its text.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}
