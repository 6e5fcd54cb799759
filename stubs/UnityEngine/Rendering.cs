// Stand-in for the Unity engine: renderers, materials, particles, cameras and sprites (no drawing).
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        // The renderer whose private copy this is (set by Renderer.material / materials).
        [NonSerialized] internal Renderer owner;

        public Material() { }

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            renderQueue = source.renderQueue;
            color = source.color;
        }

        public int renderQueue { get; set; } = 2000;
        public Color color { get; set; } = Color.white;
    }

    public class Renderer : Component
    {
        // Replaced, never written in place, so copies of this component do not share edits.
        private Material[] m_Materials = new Material[0];

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => m_Materials.Length > 0 ? m_Materials[0] : null;
            set
            {
                Material[] m = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
                m[0] = value;
                m_Materials = m;
            }
        }

        public Material[] sharedMaterials
        {
            get => (Material[])m_Materials.Clone();
            set => m_Materials = value == null ? new Material[0] : (Material[])value.Clone();
        }

        // Like Unity, reading material(s) swaps shared materials for private "(Instance)" copies.
        public Material material
        {
            get
            {
                if (m_Materials.Length == 0) return null;
                Instance(0, 1);
                return m_Materials[0];
            }
            set => sharedMaterial = value;
        }

        public Material[] materials
        {
            get
            {
                Instance(0, m_Materials.Length);
                return sharedMaterials;
            }
            set => sharedMaterials = value;
        }

        private void Instance(int from, int to)
        {
            Material[] m = (Material[])m_Materials.Clone();
            for (int i = from; i < to; i++)
            {
                if (m[i] != null && !ReferenceEquals(m[i].owner, this))
                {
                    m[i] = new Material(m[i]) { name = m[i].name + " (Instance)", owner = this };
                }
            }
            m_Materials = m;
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = { Vector3.zero, Vector3.forward };

        public bool useWorldSpace { get; set; } = true;
        public float widthMultiplier { get; set; } = 1f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;

        public int positionCount
        {
            get => m_Positions.Length;
            set
            {
                Vector3[] p = m_Positions;
                Array.Resize(ref p, Math.Max(0, value));
                m_Positions = p;
            }
        }

        public Vector3 GetPosition(int index) => m_Positions[index];

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length) return;
            Vector3[] p = (Vector3[])m_Positions.Clone();
            p[index] = position;
            m_Positions = p;
        }

        // Like Unity, only the first positionCount points are taken.
        public void SetPositions(Vector3[] positions)
        {
            Vector3[] p = (Vector3[])m_Positions.Clone();
            Array.Copy(positions, p, Math.Min(p.Length, positions.Length));
            m_Positions = p;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }

        public void Play(bool withChildren = true) => Set(withChildren, true, false);
        public void Stop(bool withChildren = true) => Set(withChildren, false, false);
        public void Pause(bool withChildren = true) => Set(withChildren, false, true);

        private void Set(bool withChildren, bool playing, bool paused)
        {
            foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this })
            {
                p.isPlaying = playing;
                p.isPaused = paused;
            }
        }
    }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float depth { get; set; }

        // First enabled camera of an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        // Plain orthographic projection: the point in the camera's local space (no screen size).
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(local.x, local.y, local.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public class Sprite : Object
    {
        public Sprite() { }
    }
}
