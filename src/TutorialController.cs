/*
 * Shows numbered tutorial windows 1 to 5, each at most once, and pauses the game while one is
 * open. ShowTutorialWindow sets the shared text and opens the window. Update holds timeScale at 0
 * while isWindowOpen is set. ExitTutorial closes the window and restores time, but ignores calls
 * made in the first 0.5 real seconds after opening.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TutorialController : MonoBehaviour
{
    [SerializeField] private GameObject mainText;
    [SerializeField] private List<GameObject> tutorialWindows;
    [SerializeField] private List<string> texts;
    public GameObject TutorObject;

    /// <summary>
    /// One flag per window index, so a second request for the same index does nothing.
    /// </summary>
    bool isT_1_Showed;
    bool isT_2_Showed;
    bool isT_3_Showed;
    bool isT_4_Showed;
    bool isT_5_Showed;
    bool ExitFlag;
    bool isWindowOpen;

    public void Init()
    {
        TutorObject.SetActive(true); 
    }
    public void ShowTutorialWindow(int index)
    {
        Text textComponent = mainText.GetComponentInChildren<Text>(true);
        
        switch (index)
        {
            case 1:
                if (!isT_1_Showed)
                {
                    isT_1_Showed = true;
                    // Window n uses texts[n-1] and tutorialWindows[n-1], so both lists need at
                    // least five entries.
                    textComponent.text = texts[index - 1];

                    ShowWindow(index);
                }
                break;
            case 2:
                if (!isT_2_Showed)
                {
                    isT_2_Showed = true;
                    textComponent.text = texts[index - 1];
                    ShowWindow(index);

                }

                break;
            case 3:
                if (!isT_3_Showed)
                {
                    isT_3_Showed = true;
                    textComponent.text = texts[index - 1];
                    ShowWindow(index);
                }
                break;
            case 4:
                if (!isT_4_Showed)
                {
                    isT_4_Showed = true;
                    textComponent.text = texts[index - 1];
                    ShowWindow(index);
                }
                break;
            case 5:
                if (!isT_5_Showed)
                {
                    isT_5_Showed = true;
                    textComponent.text = texts[index - 1];
                    ShowWindow(index);
                }
                break;
            default:
                // Any other index clears the text and tries to close window 1; the ExitFlag guard
                // still applies.
                textComponent.text = string.Empty;
                ExitTutorial(1);
                break;
        }

    }
    private void ShowWindow(int index)
    {


        isWindowOpen = true;
        tutorialWindows[index - 1].SetActive(true);
        mainText.SetActive(true);

        // Set before the coroutine so that exits are blocked until it clears the flag.
        ExitFlag = true;
        StartCoroutine(SetExitFlagTutor());

        

    }
    private void Update()
    {
        
        if (isWindowOpen)
        {
            // Reasserted every frame while open, so timeScale stays 0 until ExitTutorial clears
            // isWindowOpen.
            Time.timeScale = 0;
        }
    }
    private IEnumerator SetExitFlagTutor()
    {
        // Needs a realtime wait: with timeScale at 0, a scaled WaitForSeconds would never finish.
        yield return new WaitForSecondsRealtime(0.5f);
        ExitFlag = false;
    }
    public void ExitTutorial(int index)
    {
        // Calls made while the guard is set are dropped, not deferred, so the window stays open.
        if (ExitFlag) return;

        isWindowOpen = false;
        Time.timeScale = 1;
        // Uses the same 1-based index as ShowWindow.
        tutorialWindows[index - 1].SetActive(false);
        mainText.SetActive(false);

    }
    IEnumerator Pause()
    {
        yield return new WaitForSeconds(0.5f);
    }

}
