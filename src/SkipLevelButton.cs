using UnityEngine;
using UnityEngine.UI;

public class SkipLevelButton : MonoBehaviour
{
    Button skipLevelButton;

    #region MonoBehaviour callbacks
    void Start() => skipLevelButton = GetComponent<Button>();

    void Update() => skipLevelButton.interactable = GMHZ_Show.IncentivizedAvailable;
    #endregion

    void NextLevel()
    {
        // Unlocks the next level only when skipping from the highest unlocked one and a higher
        // level exists.
        if(PlayerData.missionLevel == PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel && PlayerData.missionLevel < PlayerData.levelPackInformation.CurrentLevelPackInfo.highestLevel)
        {
            PlayerData.levelPackInformation.CurrentLevelPackInfo.currentHighestLevel++;
            PlayerData.instance.SaveData(); 
        }
        GameManager.instance.NextLevel();
    }

    private void OnEnable()
    {
        if (skipLevelButton == null) skipLevelButton = GetComponent<Button>();
        // Removing first keeps a single listener across repeated enables.
        skipLevelButton.onClick.RemoveListener(GMHZ_Show.Instance.ShowIncentivized);
        skipLevelButton.onClick.AddListener(GMHZ_Show.Instance.ShowIncentivized);
        // Unsubscribed in OnDisable so a hidden button cannot advance the level.
        GMHZ_Show.IncentivizedComplited += NextLevel;
    }

    private void OnDisable()
    {
        GMHZ_Show.IncentivizedComplited -= NextLevel; 
    }
}
