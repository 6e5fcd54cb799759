// Stand-in for the Unity engine: renderers, materials, particles, cameras and sprites (no drawing).
using System;

namespace UnityEngine
{
    public class Material : Object
    {
        public int renderQueue { get; set; } = 2000;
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
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = { Vector3.zero, Vector3.forward };

        public float widthMultiplier { get; set; } = 1f;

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

        // Like Unity, only the first positionCount points are taken.
        public void SetPositions(Vector3[] positions)
        {
            Vector3[] p = (Vector3[])m_Positions.Clone();
            Array.Copy(positions, p, Math.Min(p.Length, positions.Length));
            m_Positions = p;
        }

        public void SetWidth(float start, float end) { }
    }

    public class ParticleSystem : Component { }

    public class Camera : Behaviour
    {
        public bool orthographic { get; set; }

        // Plain orthographic projection: the point in the camera's local space (no screen size).
        public Vector3 WorldToScreenPoint(Vector3 position) => transform.InverseTransformPoint(position);
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) =>
            cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public class Sprite : Object { }
}
