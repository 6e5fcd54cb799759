/*
 * Counts down a mission time limit in one-second steps, shows it as MM:SS text and ends the game
 * if it reaches zero before the mission is completed. Start reads the current task: for on-timer
 * tasks it shows the UI, subscribes OnTimeRunOut and starts counting from the task's time.
 * MissionCompleted only sets a flag, so the countdown keeps running and at zero hides this object
 * instead of calling GameOver. StopTimer halts counting by clearing timerActive, which the
 * coroutine checks before each step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public Text timerText;
    public GameObject timerObj;
    public float residualTime;
    public bool timerActive;
    public int[] levels;
    public float[] time;
    private bool missionComplete;
    
    private void Start()
    {
        timerText.gameObject.SetActive(false);
        timerObj.SetActive(false);
        timerActive = false;
        if (GameManager.instance.taskController.currentTask.isOnTimer)
        {

            timerText.gameObject.SetActive(true);
            timerObj.SetActive(true);
            timerActive = true;
            TimeRunOut += OnTimeRunOut;
            StartCountDown(GameManager.instance.taskController.currentTask.time);
        }
        GameManager.instance.taskController.MissionCompleted += PlayerCompletedMission;
    }
    public void StartTimer(int timeRunOut)
    {
        timerText.gameObject.SetActive(true);
        timerObj.SetActive(true);
        timerActive = true;
        TimeRunOut += OnTimeRunOut;
        StartCountDown(timeRunOut);
    }
    public void StopTimer()
    {
        timerText.gameObject.SetActive(false);
        timerObj.SetActive(false);
        timerActive = false;
    }
    private void PlayerCompletedMission()
    {
        missionComplete = true;
    }
    private void OnTimeRunOut()
    {
        if (!missionComplete)
        {
            GameManager.instance.GameOver();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public event Action TimeRunOut;
    public void StartCountDown(float seconds)
    {
        residualTime = seconds;
        TimeSpan timeSpan = TimeSpan.FromSeconds(residualTime);
        // Only Minutes and Seconds are formatted, so 75 shows as 01:15 and any whole hours are
        // dropped from the display.
        timerText.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
        StartCoroutine(CountDown());

    }
    private IEnumerator CountDown()
    {

        while (residualTime > 0)
        {
            if (timerActive)
            {
                // A stop that arrives during this wait still costs one decrement before the loop
                // sees timerActive false and exits without raising TimeRunOut.
                yield return new WaitForSeconds(1);
                // A fractional start ends below zero: 2.5 ticks to 1.5, then 0.5, then -0.5, which
                // UpdateText clamps to 0.
                residualTime--;
                UpdateText();
            }
            else
            {
                yield break;
            }
        }
        if (residualTime <= 0)
        {
            TimeRunOut();

        }

    }
    private void UpdateText()
    {
        if (residualTime < 0f)
        {
            residualTime = 0f;
        }
        TimeSpan timeSpan = TimeSpan.FromSeconds(residualTime);
        timerText.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
    }
    public void AddTime(float amountOfTime)
    {
        // Added time extends a running countdown because the loop rereads residualTime on every
        // step.
        residualTime += amountOfTime;
    }

}
