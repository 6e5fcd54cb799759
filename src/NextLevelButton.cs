using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hides itself on the last level of the pack and on the very first mission.
/// </summary>
public class NextLevelButton : MonoBehaviour {

    private void OnEnable()
    {
        // && binds tighter than ||, so the pack 0 and level 0 test is one group.
        if(PlayerData.missionLevel == PlayerData.levelPackInformation.CurrentLevelPackInfo.highestLevel || PlayerData.missionPack == 0 && PlayerData.missionLevel == 0)
        {
            gameObject.SetActive(false); 
        }
    }
}
