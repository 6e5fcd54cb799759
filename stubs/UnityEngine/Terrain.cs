// Stand-in for the Unity engine: terrain data and trees (no heightmap).
namespace UnityEngine
{
    public struct TreeInstance
    {
        public Vector3 position;
        public float widthScale;
        public float heightScale;
        public float rotation;
        public Color32 color;
        public Color32 lightmapColor;
        public int prototypeIndex;
    }

    public class TerrainData : Object
    {
        private TreeInstance[] m_Trees = new TreeInstance[0];

        public Vector3 size { get; set; } = new Vector3(1000f, 600f, 1000f);

        // Positions are normalized (0..1) over size; the arrays are copied both ways, as in Unity.
        public TreeInstance[] treeInstances
        {
            get => (TreeInstance[])m_Trees.Clone();
            set => m_Trees = value == null ? new TreeInstance[0] : (TreeInstance[])value.Clone();
        }

        public int treeInstanceCount => m_Trees.Length;
        public TreeInstance GetTreeInstance(int index) => m_Trees[index];
        public void SetTreeInstance(int index, TreeInstance instance) => m_Trees[index] = instance;
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }

        // First enabled terrain of an active object.
        public static Terrain activeTerrain
        {
            get
            {
                foreach (Terrain t in FindObjectsOfType<Terrain>())
                {
                    if (t.enabled) return t;
                }
                return null;
            }
        }

        // A flat terrain: its height is the terrain object's own height.
        public float SampleHeight(Vector3 worldPosition) => transform.position.y;
    }
}
