/*
 * Lets the player complete the current mission after an incentivized ad: a click requests the ad,
 * and its completion event hides the pause panel and completes the mission. Debug builds skip the
 * wait and keep the button clickable.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonAutoCompliteMission : MonoBehaviour
{
    private Button AutoCompliteButton;

    [SerializeField] private PanelPause _panelPause;

    private void Awake()
    {
        AutoCompliteButton = GetComponent<Button>();
    }

    void Start()
    {
        AutoCompliteButton.onClick.RemoveAllListeners();
        AutoCompliteButton.onClick.AddListener(Compete);
    }

    void Compete()
    {
        GMHZ_Show.Instance.ShowIncentivized();
        
        if (Debug.isDebugBuild)
        {
            GiveReward();
        }
    }

    void GiveReward()
    {
        // The pause panel closes first: closing it resumes time, which the win screen stops.
        _panelPause.gameObject.SetActive(false);
        GameManager.instance.taskController.CompleteMission();
    }

    private void OnEnable()
    {
        // Subscribed only while enabled, so a completion raised while this button is inactive
        // grants nothing.
        GMHZ_Show.IncentivizedComplited +=  GiveReward;
    }

    private void OnDisable()
    {
        GMHZ_Show.IncentivizedComplited -= GiveReward;
    }

    private void Update()
    {
        AutoCompliteButton.interactable = GMHZ_Show.IncentivizedAvailable;

        if (Debug.isDebugBuild)
        {
            AutoCompliteButton.interactable = true;
        }
    }
}
