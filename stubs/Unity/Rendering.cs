// Part of a plain stand-in for the Unity engine, written for this project; it is not the engine.
// Renderers, text meshes, particle systems and cameras: their state only, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material m_SharedMaterial;
        Material m_Material;

        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public int sortingOrder { get; set; }
        [field: SerializeField] public string sortingLayerName { get; set; } = "Default";

        public Material sharedMaterial
        {
            get { return m_Material ?? m_SharedMaterial; }
            set { m_SharedMaterial = value; m_Material = null; }
        }

        // The renderer's own copy of its material, made on first use.
        public Material material
        {
            get { return m_Material ?? (m_Material = new Material(m_SharedMaterial)); }
            set { m_Material = value; }
        }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Sprite sprite { get; set; }
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }

    public sealed class MeshRenderer : Renderer { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public sealed class TextMesh : Component
    {
        [field: SerializeField] public string text { get; set; } = "";
        [field: SerializeField] public Color color { get; set; } = Color.white;
        [field: SerializeField] public Font font { get; set; }
        [field: SerializeField] public int fontSize { get; set; }
        [field: SerializeField] public TextAnchor anchor { get; set; }

        internal override void OnAdded()
        {
            if (go.GetComponent<Renderer>() == null) go.AddComponent<MeshRenderer>();
        }
    }

    // Particles exist only as lifetimes: Emit adds them, time (scaled, times playbackSpeed) ends them.
    public sealed class ParticleSystem : Component
    {
        readonly List<float> particles = new List<float>();

        [field: SerializeField] public Color startColor { get; set; } = Color.white;
        [field: SerializeField] public float playbackSpeed { get; set; } = 1f;
        [field: SerializeField] public float startLifetime { get; set; } = 1f;
        public bool isPlaying { get; private set; } = true;
        public int particleCount => particles.Count;

        public void Emit(int count)
        {
            for (int i = 0; i < count; i++) particles.Add(startLifetime);
        }

        /// <summary>
        /// Play and Stop only set isPlaying, and particles come only from Emit, whereas a playing
        /// Unity system emits by its own emission settings.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            foreach (var ps in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) ps.isPlaying = false;
        }

        internal override void Advance()
        {
            if (!go.activeInHierarchy) return;
            float dt = Time.deltaTime * playbackSpeed;
            for (int i = 0; i < particles.Count; i++) particles[i] -= dt;
            particles.RemoveAll(p => p <= 0f);
        }
    }

    public sealed class Camera : Behaviour
    {
        [field: SerializeField] public bool orthographic { get; set; }
        [field: SerializeField] public float orthographicSize { get; set; } = 5f;
        [field: SerializeField] public float fieldOfView { get; set; } = 60f;

        public static Camera main
        {
            get
            {
                foreach (var c in EngineHost.components)
                    if (c is Camera cam && cam.isActiveAndEnabled && cam.go.tag == "MainCamera") return cam;
                return null;
            }
        }

        // Screen and world map 1:1; the camera's z is added.
        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, transform.position.z + position.z);

        /// <summary>
        /// No projection is done: the screen point becomes a world x-y at the camera's depth, with
        /// the ray along +z, whatever the camera's rotation, orthographic or fieldOfView.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, pos.y, transform.position.z), new Vector3(0f, 0f, 1f));
    }
}
