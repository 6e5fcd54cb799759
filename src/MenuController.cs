using UnityEngine;

/// <summary>
/// Menu scene switchboard: opens the garage after a level is picked and starts the tutorial
/// mission.
/// </summary>
public class MenuController : MonoBehaviour
{
    public static MenuController instance;

    [SerializeField] private GarageMenu garageMenu;

    private void Awake()
    {
        instance = this;
        garageMenu.Init();
    }

    public void ActivateGarage()
    {
        garageMenu.gameObject.SetActive(true);
    }

    public void LoadTutor()
    {
        Loading.LoadLevel(PlayerData.levelPackInformation.CurrentLevelPackInfo.SceneName);
    }
}
