/*
 * Shows only the entry of setActiveObj that matches the current mission level, and offers editor
 * menu commands that build that array from the children. InstatuateSetActiveObj creates fifteen
 * numbered empty slots. InitSetActiveObj sorts the children by the number in their names and then
 * fills the array in that order, so index n is the object for mission level n.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class SetObjActiveOnLevel : MonoBehaviour
{
    public GameObject[] setActiveObj;
    public GameObject FinishPrefab;
    public TaskController TaskCTRL;

	// Use this for initialization
	void Awake () {
        Init();
    }

    public void Init()
    {
        foreach (GameObject go in setActiveObj)
        {
            if (go)
            {
                go.SetActive(false);
            }
        }
        // A level outside the array or a null entry leaves every object hidden.
        if (setActiveObj.Length > 0 && setActiveObj.Length > PlayerData.missionLevel
            && setActiveObj[PlayerData.missionLevel] != null)
        {
            setActiveObj[PlayerData.missionLevel].SetActive(true);
        }
    }



    [ContextMenu("DestroyOldMission")]
    void DestroyOldMission()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    [ContextMenu("InitSetActiveObj")]
    public void InitSetActiveObj()
    {
        Sort();
        setActiveObj = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            setActiveObj[i] = transform.GetChild(i).gameObject;
        }
    }
    [ContextMenu("InstatuateSetActiveObj")]
    public void InstatuateSetActiveObj()
    {
        DestroyOldMission();
        int size = 15;
        setActiveObj = new GameObject[size];
        for (int i = 0; i < size; i++)
        {
            
            GameObject slot = new GameObject();
            // Names such as " (1)" carry the number that Sort parses.
            slot.name = string.Format(" ({0})", i+1);
            slot.transform.SetParent(transform);
            setActiveObj[i] = slot;
        }
    }

    private void DestroyObjByName(GameObject go, params string[] Names )
    {
        foreach (var item in Names)
        {
            Transform child = go.transform.Find(item);
            if (child)
            {
                DestroyImmediate(child.gameObject);
            }
        }
    }



        [ContextMenu("Sort")]
    public void Sort()
    {
        Dictionary<int, Transform> objectsDictionary = new Dictionary<int, Transform>();

        for (int i = 0; i < transform.childCount; i++)
        {
            var child = transform.GetChild(i);
            // Each child name needs a digit run, and the first run must be a unique number. The
            // reverse loop then expects exactly 1 to childCount: children (3), (1), (2) become
            // (1), (2), (3) as 3, then 2, then 1 are moved to the front.
            var childsNumber = Regex.Match(child.name, @"[0-9]+").Value;
            int intNumber = int.Parse(childsNumber);
            objectsDictionary.Add(intNumber, child);

        }

        for (int i = transform.childCount-1; i >=0 ; i--)
        {
            objectsDictionary[i + 1].SetAsFirstSibling();
        }
    }
}
