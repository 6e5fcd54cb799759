using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Second tutorial, on the first mission only: each numbered window shows once and stops time;
/// the window's own button (AddOnClickListener) hides it and resumes time.
/// </summary>
public class TutorialControllerV2 : MonoBehaviour
{
    public static TutorialControllerV2 instance;

    [Tooltip("Windows by their number; unused numbers stay empty")]
    public GameObject[] windows;

    private bool isOn;
    private readonly HashSet<int> shownWindows = new HashSet<int>();

    private void Awake()
    {
        instance = this;
    }

    public void Init(bool isFirstMission)
    {
        isOn = isFirstMission;
    }

    public void ShowTutorialWindow(int index)
    {
        if (!isOn || shownWindows.Contains(index) || index >= windows.Length || windows[index] == null)
        {
            return;
        }
        shownWindows.Add(index);
        windows[index].SetActive(true);
        Time.timeScale = 0;
    }
}
