/*
 * Editor menu tools for a terrain: thinning its trees, placing a marker object at each tree, and
 * deleting the markers, the children's rigidbodies or all children.
 */
using System.Collections.Generic;
using UnityEngine;

public class TerrainChange : MonoBehaviour
{
    public GameObject objToDestoy;
    int i;

    [ContextMenu("RemoveTree")]
    public void RemoveTree() {
        TerrainCollider terrainCollider = GetComponent<TerrainCollider>();
        TerrainData terrainData = terrainCollider.terrainData;
        List<TreeInstance> treeLocations = new List<TreeInstance>();
        // Walks down from the last index, stops before 0 and keeps indices not divisible by 3;
        // with 7 trees, 5, 4, 2 and 1 remain, in that order.
        for (int i = terrainData.treeInstanceCount - 1; i > 0; i--) {
            if (i % 3 != 0) {
                treeLocations.Add(terrainData.GetTreeInstance(i));
            }
        }
        terrainData.treeInstances = treeLocations.ToArray();
    }
    [ContextMenu("SetTreeToDestroy")]
    public void SetTreeToDestroy() {
        TerrainCollider terrainCollider = GetComponent<TerrainCollider>();
        TerrainData terrainData = terrainCollider.terrainData;
        List<TreeInstance> treeLocations = new List<TreeInstance>();
        List<Vector3> treePositions = new List<Vector3>();
        Terrain terrain = GetComponent<Terrain>();
        for (int i = 0; i < terrainData.treeInstanceCount; i++) {
            treeLocations.Add(terrainData.GetTreeInstance(i));
            // Tree positions are normalized to the terrain, so scaling by its size and adding its
            // position gives world space: (0.5, 0, 0.25) on a 1000×600×1000 terrain at the origin
            // lands at (500, 0, 250).
            treePositions.Add(
               Vector3.Scale(treeLocations[i].position, terrain.terrainData.size)
               +  terrain.transform.position
           );
              GameObject marker = GameObject.Instantiate(objToDestoy);
              marker.transform.position = treePositions[i];
              marker.transform.parent = this.transform;
        }
    }

    [ContextMenu("DeleteTreeToDestroy")]
    public void DeleteTreeToDestroy()
    {
        var treeDestroyIds = GetComponentsInChildren<TreeIds>();
        for (int i = treeDestroyIds.Length - 1; i >= 0; i--)
        {
            DestroyImmediate(treeDestroyIds[i].gameObject);
        }
    }
    [ContextMenu("DeleteRb")]
    public void DeleteRb()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.GetComponent<Rigidbody>() != null)
            {
                Debug.Log("!!!!!");
                DestroyImmediate(child.GetComponent<Rigidbody>());
            }
        }
    }

    [ContextMenu("DeleteObjects")]
    public void DeleteObjects()
    {
        // i is a field that is never reset, so the logged count builds up across calls: one plus
        // the number of children each time, so 3 children and then none logs 4 and then 5.
        i++;
        for (int index = transform.childCount - 1; index >= 0; index--)
        {
            i++;
            DestroyImmediate(transform.GetChild(index).gameObject);
        }
        Debug.Log(i);
    }
}
