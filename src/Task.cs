/*
 * Runs the current mission. SetMission copies a Task from career by level, sets the rain, shows
 * the description, activates the car to evacuate and places the finish prefab. CompleteMission,
 * called directly or after a delay, raises MissionCompleted, unlocks the next level of the current
 * pack and shows the win screen with a reward chosen by level. The three counters are plain
 * storage that ResetTaskCounters zeroes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(SphereCollider))]
public class TaskController : MonoBehaviour
{
    public WinScreen win_screen;
    public GameObject lose_screen;
    public TextManager textManager;
    public GameObject[] gameGUI;
    public GameObject FiishPrefab;
    public TargetArrow targetArrow;
    public Task[] career;
    public Task currentTask;
    public Action MissionCompleted;

    public int ID;

    int currentTreesChoped;
    int currentTreeDelivered;
    int currentLogInCar;

    public TextAsset missions;
    public TextAsset Description;

    [SerializeField]
    float rainIntensity = .5f;

    Vector3 tmpVect3;
    
    Task[] tasks { get { return career; } }

    public int CurrentTreesChoped
    {
        get
        {
            return currentTreesChoped;
        }

        set
        {
            currentTreesChoped = value;
        }
    }

    public int CurrentTreeDelivered
    {
        get
        {
            return currentTreeDelivered;
        }

        set
        {
            currentTreeDelivered = value;
        }
    }

    public int CurrentLogInCar
    {
        get
        {
            return currentLogInCar;
        }

        set
        {
            currentLogInCar = value;
        }
    }

    public void Init()
    {
        SetMission(PlayerData.missionLevel);
    }

    /// <summary>
    /// Moves this trigger object onto the target and records the target as the copied task's start,
    /// leaving the career entry unchanged.
    /// </summary>
    public void SetNewTarget( Transform target)
    {
        transform.position = target.position;
        currentTask.StartPosition = target;
    }

    public void Teleport()
    {
        // Puts the player 10 units behind the finish, along the player's current facing.
        GameManager.instance.playerTransform.position = currentTask.FinishPosition.position - GameManager.instance.playerTransform.forward * 10f;
    }
    public void TargetArrowToCar()
    {
        targetArrow.target = currentTask.carToEvacuate.transform;
    }

    public void SetMission(int id)
    {
        // Taking a copy means later changes, such as SetNewTarget, alter only currentTask; the
        // copy still shares its Transform and GameObject references.
        currentTask = new Task(tasks[id]);
        ID = id;
        if (currentTask.needRain)
        {
            GameManager.instance.rainScript.RainIntensity = rainIntensity;
            GameManager.instance.isRain = true;
        }
        else
        {
            GameManager.instance.rainScript.RainIntensity = 0;
            GameManager.instance.isRain = false;
        }
        

      
        // Literal backslash-n sequences in the description become real line breaks.
        textManager.ShowText(currentTask.description.Replace(@"\n", "\n"));

        if (currentTask.carToEvacuate)
        {
            currentTask.carToEvacuate.SetActive(true);
            TargetArrowToCar();
        }
        FinishMission finishPref = FiishPrefab.GetComponent<FinishMission>();
        // With a Floor marker, the prefab is lifted 100 units above the finish and then lowered by
        // the distance to the nearest hit below Floor. A hit 98.5 away lowers it by 98.5, so Floor
        // rests on the ground.
        if (finishPref && finishPref.Floor != null)
        {
            FiishPrefab.transform.position = currentTask.FinishPosition.position + Vector3.up * 100f;
            RaycastHit hit;
            if(Physics.Raycast(new Ray(finishPref.Floor.position, Vector3.down), out hit))
            {
                Vector3 offset = Vector3.down * hit.distance;
                finishPref.transform.position += offset;
            }
        }
        else
        {
            FiishPrefab.transform.position = currentTask.FinishPosition.position;
        }
    }

    public void CompleteMission(float delay)
    {
        // Invoke calls the parameterless overload by name after delay seconds.
        Invoke("CompleteMission", delay);
    }

    [ContextMenu("Complete Mission")]
    public void CompleteMission()
    {
        MissionCompleted();
        FiishPrefab.transform.position = Vector3.zero;
        // Only clearing the frontier level unlocks the next one: at level 3 with progress 3 and
        // highest 15, progress becomes 4 and is saved, while replaying level 1 changes nothing.
        if (PlayerData.missionLevel < PlayerData.levelPackInformation.CurrentLevelPackInfo.highestLevel
            && PlayerData.missionLevel >= PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel)
        {
            PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel = PlayerData.missionLevel + 1;
            PlayerData.instance.SaveData();
        }

        AudioManager.instance.PlaySound("win");
        GameManager.instance.commonGUI.SetActive(false);
        int reward = 0;
        // Reward by level: 0–3 give 100, 4–6 give 130, 7–13 give 150, 14–19 give 180, 20–24 give
        // 210, and 25 and above give 250, so level 10 gives 150.
        if (PlayerData.missionLevel < 4)
        {
            reward = 100;
        }
        else if (PlayerData.missionLevel < 7)
        {
            reward = 130;
        }
        else if (PlayerData.missionLevel < 14)
        {
            reward = 150;
        }
        else if (PlayerData.missionLevel < 20)
        {
            reward = 180;
        }
        else if (PlayerData.missionLevel < 25)
        {
            reward = 210;
        }
        else
        {
            reward = 250;
        }
        win_screen.Show(reward);
    }

    public void ResetTaskCounters()
    {
        CurrentLogInCar = 0;
        CurrentTreeDelivered = 0;
        CurrentTreesChoped = 0;

    }

    [ContextMenu("Parse Description")]
    void ParseDescription()
    {
        if(Description == null)
        {
            return;
        }

        // Splits on both CR and LF characters and drops empty entries, so either line ending
        // works.
        string[] lines = Description.text.Split(Environment.NewLine.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

        int i = 0;
        foreach (var line in lines)
        {
            // The text after the first comma becomes the description of the career entry at the
            // same line position, so "5,Tow the van" gives "Tow the van". The number before the
            // comma is not used, each line needs a comma, and there may not be more lines than
            // career entries.
            string[] splited = line.Split(new[] { ',' }, 2);
            career[i].description = splited[1];
            i++;
        }

    }
}
[Serializable]
public class Task
{
    public string description;
    public Transform StartPosition;
    public Transform FinishPosition;
    public GameObject carToEvacuate;
    public bool isOnTimer;
    public bool needRain;
    public int time;

    public Task()
    {
    }

    /// <summary>
    /// Copies every field, but the Transform and GameObject fields still point at the same scene
    /// objects.
    /// </summary>
    public Task(Task original)
    {
        StartPosition = original.StartPosition;
        FinishPosition = original.FinishPosition;
        carToEvacuate = original.carToEvacuate;
        description = original.description;
        isOnTimer = original.isOnTimer;
        needRain = original.needRain;
        time = original.time;
    }
}
