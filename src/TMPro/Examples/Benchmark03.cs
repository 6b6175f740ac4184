/*
 * Spawns NumberOfNPC text objects at the world origin when the scene starts, each showing the same
 * single-character string in yellow at size 96. SpawnType picks the renderer: 0 builds TextMeshPro
 * components and any other value builds legacy TextMesh components using TheFont.
 */
using UnityEngine;
using TMPro;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {

        /// <summary>
        /// Only the value 0 selects TextMeshPro; every other value, not just 1, falls through to
        /// the TextMesh branch.
        /// </summary>
        public int SpawnType; // TMP or TM
        public int NumberOfNPC = 12;

        /// <summary>
        /// Read only in the TextMesh branch, so it may stay unassigned when SpawnType is 0.
        /// </summary>
        public Font TheFont;


        void Awake()
        {

        }

        void Start()
        {
            // NumberOfNPC of zero or less spawns nothing.
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    // TextMeshPro Spawner
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0,0,0);
                    TextMeshPro text = go.AddComponent < TextMeshPro>();
                    text.alignment = TextAlignmentOptions.Center;
                    text.fontSize = 96;
                    text.text = "\u0040";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    // TextMesh Spawner
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);
                    TextMesh text = go.AddComponent<TextMesh>();
                    // The renderer's material is taken from TheFont so the glyphs draw from that
                    // font's atlas.
                    text.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    text.font = TheFont;
                    text.anchor = TextAnchor.MiddleCenter;
                    text.fontSize = 96;
                    text.color = new Color32(255, 255, 0, 255);
                    text.text = "\u0040";
                }
            }
        }
    }
}
