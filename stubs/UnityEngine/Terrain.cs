// Stand-in for the Unity engine: terrain data and trees (no heightmap).
namespace UnityEngine
{
    public struct TreeInstance
    {
        public Vector3 position;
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
    }

    public class Terrain : Behaviour
    {
        public TerrainData terrainData { get; set; }
    }
}
