/*
 * Stores this button's mission index as the selected mission and saves player data.
 */
using UnityEngine;

public class LevelButton : MonoBehaviour {
    public int mission;
    public int pack;

    public void CkickLevelButton() {
        PlayerData.missionLevel = mission;
        PlayerData.instance.SaveData();
    }
}
