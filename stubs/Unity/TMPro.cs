// Part of a plain stand-in for the Unity engine's TextMesh Pro runtime, written for this project; it is not
// the package. Only the classes src/TMPro lacks; text is kept, its bounds measured from its lines.
using UnityEngine;
using UnityEngine.EventSystems;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight, MidlineLeft, Midline, MidlineRight, Baseline
    }

    public class TMP_Text : UIBehaviour
    {
        [SerializeField] string m_text = "";
        Bounds m_bounds;

        [field: SerializeField] public Color color { get; set; } = Color.white;
        [field: SerializeField] public float fontSize { get; set; } = 36f;
        [field: SerializeField] public float characterSpacing { get; set; }
        [field: SerializeField] public float lineSpacing { get; set; }
        [field: SerializeField] public TextAlignmentOptions alignment { get; set; }
        [field: SerializeField] public bool enableWordWrapping { get; set; } = true;

        public string text
        {
            get { return m_text; }
            set { m_text = value ?? ""; ForceMeshUpdate(); }
        }

        public Bounds bounds => m_bounds;

        // Width: the longest line's characters * fontSize * 0.05; height: lines * fontSize * 0.1.
        public void ForceMeshUpdate()
        {
            if (m_text.Length == 0) { m_bounds = new Bounds(); return; }
            string[] lines = m_text.Split('\n');
            int longest = 0;
            foreach (string line in lines) longest = Mathf.Max(longest, line.Length);
            m_bounds = new Bounds(Vector3.zero, new Vector3(longest * fontSize * 0.05f, lines.Length * fontSize * 0.1f, 0f));
        }
    }

    public class TextMeshPro : TMP_Text { }

    public class TextContainer : Component
    {
        [field: SerializeField] public float width { get; set; } = 20f;
    }
}
