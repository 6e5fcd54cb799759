using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wires the Close button to start the tutorial controller when pressed.
/// </summary>
public class TutorInit : MonoBehaviour {
    [SerializeField]
    private Button Close;

    private void Start() {
        // Clears earlier listeners so a repeated Start cannot stack duplicate Init calls.
        Close.onClick.RemoveAllListeners(); 
        Close.onClick.AddListener(() => {
            // Pack 0, level 0 is the first mission, the only case that passes true.
            if (PlayerData.missionPack == 0 && PlayerData.missionLevel == 0) {
                TutorialControllerV2.instance.Init(true);
            }
            else {
                TutorialControllerV2.instance.Init(false);
            }
        });
    }
}
