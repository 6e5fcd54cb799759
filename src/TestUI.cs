/*
 * A debug-build-only overlay that lists the current mission level. M toggles a mission input
 * field, Enter jumps to the typed mission, and T toggles the Back object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
public class TestUI : MonoBehaviour
{
    public GameObject Back;
    public Text TestInfo;
    public InputField Mission;
    public List<string> Lines;


    public void Start()
    {
        if (Debug.isDebugBuild)
        {
            TestInfo.gameObject.SetActive(true);
            Lines = new List<string>();
            Add("LEVEL: " + PlayerData.missionLevel);
            Show();
        }

   
    }

    void Add(string debugString)
    {
        if (Lines == null)
        {
            Lines = new List<string>();
        }
        Lines.Add(debugString);
    }

    /// <summary>
    /// Show rebuilds TestInfo from every stored line, and Add only stores, so Show must follow Add
    /// for new lines to appear.
    /// </summary>
    void Show()
    {
        if (Lines == null)
        {
            return;
        }


        TestInfo.text = string.Empty;
        foreach (var line in Lines)
        {
            TestInfo.text += line + '\n';
        }
    }

    void Update()
    {
        if (Debug.isDebugBuild)
        {
            if (Input.GetKeyDown(KeyCode.M))
            {
                Mission.gameObject.SetActive(!Mission.gameObject.activeInHierarchy);
                // On opening, the field is cleared and focused for typing.
                if (Mission.gameObject.activeInHierarchy)
                {
                    Mission.text = string.Empty;
                    Mission.Select();
                }

            }


            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                if (Mission.gameObject.activeInHierarchy)
                {

                    string missionStr = Mission.text;
                    // The first digit run is used, so "lvl 12" loads mission 12; with no digits,
                    // TryParse fails on the empty match and the only change is that the field is
                    // hidden.
                    var matches = Regex.Match(missionStr, @"[0-9]+");
                    Debug.Log(matches.Value);
                    int missionNum = 0;
                    if (int.TryParse(matches.Value, out missionNum))
                    {
                        PlayerData.missionLevel = missionNum;
                        PlayerData.instance.SaveData();
                        GameManager.instance.taskController.SetMission(missionNum);
                        GameManager.instance.Restart();
                    }
                    Mission.gameObject.SetActive(false);
                }
            }


            if (Input.GetKeyDown(KeyCode.T))
            {
                Back.SetActive(!Back.activeInHierarchy);
            }
        }
    }


}
