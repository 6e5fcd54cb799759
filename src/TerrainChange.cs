using System.Collections.Generic;
using UnityEngine;

public class TerrainChange : MonoBehaviour
{
    public GameObject objToDestoy;
    int i;

    [ContextMenu("RemoveTree")]
    public void RemoveTree() {
        TerrainCollider _tc = GetComponent<TerrainCollider>();
        TerrainData theTData = _tc.terrainData;
        List<TreeInstance> treeLocations = new List<TreeInstance>();
        TreeInstance[] tree = theTData.treeInstances;
        for (int i = theTData.treeInstanceCount - 1; i > 0; i--) {
            if (i % 3 != 0) {
                treeLocations.Add(theTData.GetTreeInstance(i));
            }
        }
        theTData.treeInstances = treeLocations.ToArray();
    }
    [ContextMenu("SetTreeToDestroy")]
    public void SetTreeToDestroy() {
        TerrainCollider _tc = GetComponent<TerrainCollider>();
        TerrainData theTData = _tc.terrainData;
        List<TreeInstance> treeLocations = new List<TreeInstance>();
        TreeInstance[] tree = theTData.treeInstances;
        List<Vector3> treePositions = new List<Vector3>();
        Terrain terrain = GetComponent<Terrain>();
        for (int i = 0; i < theTData.treeInstanceCount; i++) {
            treeLocations.Add(theTData.GetTreeInstance(i));
            treePositions.Add(
               Vector3.Scale(treeLocations[i].position, terrain.terrainData.size)
               +  terrain.transform.position
           );
              GameObject tmp = GameObject.Instantiate(objToDestoy);
              tmp.transform.position = treePositions[i];
              tmp.transform.parent = this.transform;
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
        i++;
        for (int index = transform.childCount - 1; index >= 0; index--)
        {
            i++;
            DestroyImmediate(transform.GetChild(index).gameObject);
        }
        Debug.Log(i);
    }
}
